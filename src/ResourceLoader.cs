/*
 * Holds inspector-set settings for graphics, balance and loaders, and builds runtime objects from
 * them in Initialize. Initialize instantiates hidden background layers from each location context,
 * fills a character pool keyed by type, and creates a bonus pool with one inactive bonus per
 * listed effect. The pools and background fields are only filled once Initialize has run.
 */
using System.Linq;
using UnityEngine;

public class ResourceLoader : MonoBehaviour
{
    #region HEADER OF GRAPHIC
    [Header("Настройки графики")]
    public ParticleSystem BackgroundsAsteroid;
    /// <summary>
    /// One speed per wave child, matched by child index when the waves are animated.
    /// </summary>
    public float[] SpeedWawes;
    public float SpeedFrontBackground;
    public float SpeedMiddleBackground;
    public float SpeedBackBackground;
    /// <summary>
    /// Seconds the color tweens take during a location switch.
    /// </summary>
    public float DurationTransitionBackground;
    public LocationContext MountainContext;
    public LocationContext VolcanoContext;
    public LocationContext ForestContext;
    public LocationContext DesertContext;
    public Color UnlockWheelSector;
    public Color LockWheelSector;
    public Color UnlockWheelShadow;
    public Color LockWheelShadow;
    public float SwitchLocationTime;
    public float LocationSwitchDistance;
    #endregion
    #region HEADER OF BALANCE
    [Header("Настройки баланса")]
    public float TimeScale;
    public float IncreaseDifficulty;
    public float TimeOfLocation;
    public float BonusPeriod;
    public AnimationCurve DelayFunction;
    public AnimationCurve CountObstacleFunction;
    public AnimationCurve CountCoinFunction;
    public float ShieldTime;
    public float CoinMagnetTime;
    public float SlowMotionTime;
    public float SlowingDownScaleWorld;
    public float SlowingDownScalePlayer;
    #endregion
    #region HEADER OF OBJECT LOADER
    [Header("Настройки загрузчиков")]
    public ObjectLoader ObjectLoader;
    /// <summary>
    /// Replaced by a new pool in Initialize, so anything set in the inspector is discarded.
    /// </summary>
    public CharacterPool CharacterPool;
    public BonusPool BonusPool;

    #endregion

    #region PRIVATE BACKGROUNDS
    /// <summary>
    /// Filled at runtime by CreateBackgroundsObjects and hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public GameObject FrontMountain;
    [HideInInspector]
    public GameObject BackMountain;
    [HideInInspector]
    public GameObject FrontVolcano;
    [HideInInspector]
    public GameObject BackVolcano;
    [HideInInspector]
    public GameObject MiddleVolcano;
    [HideInInspector]
    public GameObject FrontForest;
    [HideInInspector]
    public GameObject BackForest;
    [HideInInspector]
    public GameObject MiddleForest;
    [HideInInspector]
    public GameObject FrontDesert;
    [HideInInspector]
    public GameObject BackDesert;
    #endregion
    public void Initialize()
    {
        // Created here because CreateCharacterPool only adds to the pool.
        CharacterPool = new CharacterPool();
        CreateBackgroundsObjects();
        CreateCharacterPool();
        CreateBonusPool();
    }
    private void CreateBonusPool()
    {
        BonusPool = new BonusPool();
        // Each bonus is created once, deactivated and parented under one new Bonuses object; the
        // pool gets exactly four entries, so any other effect has no bonus.
        GameObject bonusContainer = new GameObject("Bonuses");
        var bonus = FactoryMain.CreateBonus(Effects.SlowMotion);
        bonus.gameObject.SetActive(false);
        bonus.transform.SetParent(bonusContainer.transform);
        BonusPool.Add(Effects.SlowMotion,bonus);
        
        bonus = FactoryMain.CreateBonus(Effects.ResourceMagnit);
        bonus.gameObject.SetActive(false);
        bonus.transform.SetParent(bonusContainer.transform);
        BonusPool.Add(Effects.ResourceMagnit, bonus);

        bonus = FactoryMain.CreateBonus(Effects.Shield);
        bonus.gameObject.SetActive(false);
        bonus.transform.SetParent(bonusContainer.transform);
        BonusPool.Add(Effects.Shield, bonus);

        bonus = FactoryMain.CreateBonus(Effects.ProjectileToResource);
        bonus.gameObject.SetActive(false);
        bonus.transform.SetParent(bonusContainer.transform);
        BonusPool.Add(Effects.ProjectileToResource, bonus);
    }
    private void CreateCharacterPool()
    {
        // Casts each index 0 to n-1 to CharacterType, which relies on the enum's values running
        // consecutively from 0; First throws InvalidOperationException if a type has no matching
        // context.
        for (int i = 0; i < System.Enum.GetNames(typeof(CharacterType)).Length; i++)
        {
           
            var context = ObjectLoader.Characters.First(x => x.Type == (CharacterType)i);
            CharacterPool.Add((CharacterType)i, context);

        }
    }
    private void CreateBackgroundsObjects()
    {
        // Every layer is instantiated inactive under one Backgrounds container; mountain and
        // desert get front and back layers, volcano and forest also a middle one.
        GameObject container=new GameObject("Backgrounds");

        FrontMountain = Instantiate(MountainContext.FrontBackground);
        FrontMountain.SetActive(false);
        FrontMountain.transform.SetParent(container.transform);

        BackMountain = Instantiate(MountainContext.BackBackground);
        BackMountain.SetActive(false);
        BackMountain.transform.SetParent(container.transform);


        FrontVolcano = Instantiate(VolcanoContext.FrontBackground);
        FrontVolcano.SetActive(false);
        FrontVolcano.transform.SetParent(container.transform);

        BackVolcano = Instantiate(VolcanoContext.BackBackground);
        BackVolcano.SetActive(false);
        BackVolcano.transform.SetParent(container.transform);

        MiddleVolcano = Instantiate(VolcanoContext.MiddleBackground);
        MiddleVolcano.SetActive(false);
        MiddleVolcano.transform.SetParent(container.transform);


        FrontForest = Instantiate(ForestContext.FrontBackground);
        FrontForest.SetActive(false);
        FrontForest.transform.SetParent(container.transform);

        BackForest = Instantiate(ForestContext.BackBackground);
        BackForest.SetActive(false);
        BackForest.transform.SetParent(container.transform);

        MiddleForest = Instantiate(ForestContext.MiddleBackground);
        MiddleForest.SetActive(false);
        MiddleForest.transform.SetParent(container.transform);


        FrontDesert = Instantiate(DesertContext.FrontBackground);
        FrontDesert.SetActive(false);
        FrontDesert.transform.SetParent(container.transform);

        BackDesert = Instantiate(DesertContext.BackBackground);
        BackDesert.SetActive(false);
        BackDesert.transform.SetParent(container.transform);
        
    }

}
