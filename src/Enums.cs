public enum Effects
{
    Damage,
    Stasic,
    Turn,
    Shield,
    SlowMotion,
    ResourceMagnit,
    ProjectileToResource,
    ResourceMultiply,
    ReduceEffectDuration
}

public enum ObstacleType
{
    MeteorRed,
    MeteorGreen,
    MeteorBlue,
    Bomb,
    CoinBox
}

public enum PoolableType
{
    MeteorRed,
    MeteorGreen,
    MeteorBlue,
    Coin,
    ParticleWater,
    ParticleExplosionRed,
    ParticleExplosionGreen,
    ParticleExplosionBlue,
    ParticleExplosionPlayer,
    ParticleCollectCoin
}

public enum ProjectileSize
{
    Small,
    Average,
    Big
}

public enum Currency
{
    Soft,
    Hard,
    Ad
}

public enum IncomeSource
{
    Undefined,
    Ingame,
    Lootbox
}

public enum DeathContext
{
    Ground,
    Water
}

public enum GenerationType
{
    None,
    Random,
    Boss
}

public enum LocationName
{
    Mountain,
    Volcano,
    Forest,
    Desert
}

public enum LocationType
{
    Basic,
    Hard
}

public enum LocationAccess
{
    Lock,
    Unlock
}

public enum PanelType
{
    None,
    MainMenuPanel,
    GamePanel,
    CharactersPanel,
    FortunePanel,
    AdsFailed,
    NoInternetConnection,
    SettingsPanel,
    LeaderboardPanel,
    RateUsPanel,
    RoadmapPanel,
    SubscriptionPanel
}

public enum ScreenType
{
    Panel,
    Popup
}

public enum SoundName
{
    ButtonV1,
    CharacterPurchase,
    SlotScrolling,
    DeathDrown,
    DeathBurn,
    CoinGetting,
    ChestOpening,
    Shield,
    Time,
    Magnet,
    Star,
    ReduceEffectDuration
}

public enum MusicName
{
    Ingame,
    BackgroundAmbience
}

public enum SoundFilters
{
    Bypass,
    Lowpass,
    Highpass,
    Default = Bypass,
    DefocusInMenu = Lowpass
}

public enum AdResult
{
    Canceled,
    Error,
    Failed,
    NoNetwork,
    Finished
}

public enum AdPlacement
{
    freechest,
    spin
}

public enum LootboxState
{
    Available,
    Processing
}

public enum CharacterType
{
    Hipster,
    TvMan,
    Discoman,
    Pirate,
    Zombie,
    Cowboy,
    Chick,
    Mummy,
    Alien,
    Robot,
    Bear,
    Monk
}

public enum ButtonType
{
}

public enum TestLocationName
{
}
