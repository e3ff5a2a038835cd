namespace CGEngine.Role
{
    /// <summary>主屬性 (Equip_para.RData.MainAttr 的索引)</summary>
    public enum E_MAIN_ATTR
    {
        E_MAIN_ATTR_MAX_HP,         // 最大血量
        E_MAIN_ATTR_MAX_SP,         // 最大魔量
        E_MAIN_ATTR_MAX_DMG,        // 最大傷害
        E_MAIN_ATTR_MINI_DMG,       // 最小傷害
        E_MAIN_ATTR_ARMO,           // 防禦力
        E_MAIN_ATTR_SHELL_PROOF,    // 對魔防禦率
        E_MAIN_ATTR_EXPLO_PROOF,    // 對懲防禦率
        E_MAIN_ATTR_CRITICLE,       // 爆擊
        E_MAIN_ATTR_HITABLITY,      // 命中
        E_MAIN_ATTR_DODG,           // 閃躲
        E_MAIN_ATTR_RESO,           // 穩定度
        _COUNT,
    }
}
