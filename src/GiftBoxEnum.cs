using UnityEngine;

public enum GiftBoxEnum{
	/// <summary>
	/// Explicit codes 0 to 22 with no gaps, including the two last entries; Gift_NULL 0 is what an
	/// unset field holds.
	/// </summary>
	Gift_NULL = 0,				// 无礼包
	Gift_VIP1 = 1,				// 入门VIP
	Gift_VIP2 = 2,				// 豪华VIP
	Gift_VIP_ALL = 3,			// 入门+尊贵VIP
	Gift_CJHT = 4,				// 财经好友礼包 10元
	Gift_WDXR = 5,				// 我的熊熊礼包 6元
	Gift_QGLW = 6,				// 最强联盟礼包 25元
	Gift_Role1_4 = 7,			// 成人美式专属英雄礼包 4.9元
	Gift_Role1_5 = 8,			// 成人美式专属英雄礼包 5.9元
	Gift_Role2_4 = 9,			// 无畏欧式专属英雄礼包 4.9元
	Gift_Role2_5 = 10,			// 无畏欧式专属英雄礼包 5.9元
	Gift_YSQ = 11,				// 9.9
	Gift_TryRoleBuy = 12,		// 购买试玩英雄礼包 单个价格
	Gift_Role1_3 = 13,			// 成人美式专属英雄礼包 2.9元
	Gift_Month = 14,			// 月卡
	Gift_Role1_6 = 15,			// 成人美式专属英雄礼包 6.9元
	Gift_VIP3 = 16,				// 贵族VIP
	Gift_VIP3_CZ = 17,			// 成长VIP
	Gift_Role1_7 = 18,			// 成人美式专属英雄礼包 7.9元
	Gift_Role2_6 = 19,			// 无畏欧式专属英雄礼包 6.9元
	Gift_NewYear = 20,			// 新年礼包降临 23.9元
	黄金荣耀降临礼包 = 21,
	熊二支援礼包 = 22,
}
