using UnityEngine;

//状态枚举
public enum RoleState
{
    Normal,
    Die,
    Invincible,
    Sleep,
    StreamBlood,//流血
    Fixed,//固定
    Electricity,//电击
    NoBreak,
}

public enum AniState
{
    NeverBreak,
    FreeBreak,
    PartBreak
}
