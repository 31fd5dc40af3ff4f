/*
 * Checks LogmentMgr's mapping from role type, zero-based role index and action to a
 * LogmentItemEnum member, and the reverse lookup from that member back to its role index.
 */
using UnityEngine;
using Xunit;

// The log tables' rules: which LogmentItemEnum stands for a role's action.
public class LogmentTests
{
	[Fact]
	public void RoleEnumTypeGivesTheItemMemberOfEachRole()
	{
		GameFixture.BootToMainMenu();
		LogmentMgr mgr = LogmentMgr.self;
		Assert.Equal(LogmentItemEnum.Item_Tank3, mgr.GetRoleEnumType(RoleType.T_Tank, 2, LogmentMgr.RoleLogmentType.Buy));
		// Plane repair members run in order, so index 4 is four past Item_Plane1_Repair.
		Assert.Equal(LogmentItemEnum.Item_Plane1_Repair + 4, mgr.GetRoleEnumType(RoleType.T_Plane, 4, LogmentMgr.RoleLogmentType.Repair));
		Assert.Equal(LogmentItemEnum.Item_Tank7_UpLv, mgr.GetRoleEnumType(RoleType.T_Tank, 6, LogmentMgr.RoleLogmentType.UpLv));
		Assert.Equal(2, mgr.GetLogmentItemRole(LogmentItemEnum.Item_Tank3).roleI);
	}
}
