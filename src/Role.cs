/*
 * Pairs a role type with an integer index and holds only data.
 */
using UnityEngine;

public class Role
{
    public RoleType roleType;
    public int roleI;
}
