/// <summary>
/// The game's enums. ClickType's order matters: ButtonAD casts inspector integers to it, and
/// ShopCoinItem clicks Coin_1 + id.
/// </summary>
public enum GAME_MODE
{
    NORMAL,
    ENDLESS,
    TRYFREE
}

public enum ClickType
{
    Null,
    T1,
    T2,
    T3,
    T4,
    T5,
    T6,
    T7,
    T8,
    T9,
    Coin_1,
    Coin_2,
    Coin_3,
    Coin_4,
    Coin_5
}

public enum LifeType
{
    AWKE,
    ONENABLE,
    START,
    UPDATE,
    ONDISABLE,
    ONDESTROY
}

public enum BULLET_TYPE
{
    NORMAL,
    FIRE,
    TRIGGER,
    ROCKET
}

public enum ANIMATION_TYPE
{
    FORCE,
    ACCELERATION
}

public enum DAILY_MISSION
{
    BUY_COINS
}

public enum WORLD
{
}
