/*
 * Exchange kinds with explicit values 0 to 2.
 */
using UnityEngine;

public enum ExchangeType
{
	兑换熊大 = 0,				
	兑换熊二 = 1,				
	兑换道具 = 2,			
}
