/*
 * Drives a run through Zenject's lifecycle: the constructor fills the object pools, Initialize
 * subscribes to game events and announces the session, and Tick pumps the shared event queue every
 * frame. EventStartGame and RevivePlayerEvent both go through InitializeAtStartup, which shows the
 * player, starts spawning and the location timer, and listens for boss events. EventPlayerDeath
 * stops the score and drops the boss listeners, then after a delay opens a panel and queues
 * GameOverEvent, whose handler resets the score and the location. Slow-motion bonuses change the
 * global time scale and the player's speed together.
 */
using System;
using HedgehogTeam.EasyTouch;
using UniRx;
using UnityEngine;

public class GameController : IEventListener, Zenject.ITickable, Zenject.IInitializable
{
    /// <summary>
    /// Initial object counts for each pool type; the coin pool uses the particle size.
    /// </summary>
    private const int obstaclePoolSize = 10;
    private const int bonusPoolSize = 5;
    private const int particlePoolSize = 5;
    
    private readonly Profile _profile;
    private readonly SpawnController _spawnController;
    private readonly PlayerController _player;
    private readonly LocationController _locationController;
    private readonly ObjectPoolSystem _pool;
    private readonly ResourceLoader _resourceLoader;
    private readonly Bank bank;
    private readonly Effect effect;
    private readonly Spin spin;

    public GameController(
        PlayerController player,
        ResourceLoader resourceLoader,
        FactoryProfile factoryProfile,
        ObjectPoolSystem pool,
        SpawnController spawnController,
        LocationController locationController,
        Bank bank,
        Effect effect,
        Spin spin)
    {
        _profile = factoryProfile.Get();
        _pool = pool;
        _resourceLoader = resourceLoader;
        _spawnController = spawnController;
        _player = player;
        _locationController = locationController;
        this.bank = bank;
        this.effect = effect;
        this.spin = spin;

        CreatePools();
    }

    public void Initialize()
    {
        Subscribe();
        // The session start carries the coin balance as it stands at this moment.
        EventSystem.Default.Queue(EventSessionStart.New(bank.CountCoins.Value));
        // The player stays hidden until a start or revive event shows it.
        _player.SetActive(false);
    }

    private void CreatePools()
    {
        _pool.CreatePool(PoolableType.MeteorRed, obstaclePoolSize);
        _pool.CreatePool(PoolableType.MeteorGreen, obstaclePoolSize);
        _pool.CreatePool(PoolableType.MeteorBlue, obstaclePoolSize);

        _pool.CreatePool(PoolableType.Coin, particlePoolSize);

        _pool.CreatePool(PoolableType.ParticleWater, particlePoolSize);
        _pool.CreatePool(PoolableType.ParticleExplosionRed, particlePoolSize);
        _pool.CreatePool(PoolableType.ParticleExplosionGreen, particlePoolSize);
        _pool.CreatePool(PoolableType.ParticleExplosionBlue, particlePoolSize);
        _pool.CreatePool(PoolableType.ParticleExplosionPlayer, particlePoolSize);

        _pool.CreatePool(PoolableType.ParticleCollectCoin, particlePoolSize);
    }

    public void Tick()
    {
        // Queued events are dispatched here, so handlers registered on EventSystem.Default run
        // inside Tick, before the spawner updates.
        EventSystem.Default.Tick();
        _spawnController.Tick();
        
        // Pressing T sets triple game speed. It stays in effect until InitializeAtStartup or
        // EnableSlowMotion writes timeScale again.
        if (Input.GetKeyDown(KeyCode.T))
        {
            Time.timeScale = 3;
        }
    }

    private void EnableSlowMotion(bool value)
    {
        Debug.Log(value);
        if (value)
        {
            // World and player are scaled separately. The player's factor comes on top of the
            // world's, because player movement also uses scaled delta time.
            Time.timeScale = _resourceLoader.SlowingDownScaleWorld;
            _player.SetSpeedScale(_resourceLoader.SlowingDownScalePlayer);
        }
        else
        {
            Time.timeScale = 1f;
            _player.SetSpeedScale(1f);
        }
    }

    private void StartGame(EventStartGame startGameEvent)
    {
        InitializeAtStartup();
    }

    private void InitializeAtStartup()
    {
        // Restores normal speed in case the previous run ended with a changed time scale.
        Time.timeScale = 1f;

        _profile.Score.StartScore();

        _player.SetActive(true);

        _spawnController.StartSpawn();

        _locationController.StartLocationTimer();

        EasyTouch.SetEnableUIDetection(false);

        // These listeners are added on every start and revive, and OnDeathPlayer removes them, so
        // each life has one registration.
        EventSystem.Default.AddListener<BossDefeatedEvent>(OnSwitchLocation);
        EventSystem.Default.AddListener<SpawnBossEvent>(OnSpawnBoss);
    }

    private void OnDeathPlayer(EventPlayerDeath deathPlayerEvent)
    {
        var delay = 1f;

        // A death ends the run at once: the score kept is the score at the death, and a boss pack
        // still falling is no defeat.
        EventSystem.Default.RemoveListener<BossDefeatedEvent>(OnSwitchLocation);
        EventSystem.Default.RemoveListener<SpawnBossEvent>(OnSpawnBoss);
        _profile.Score.StopScore();

        Observable.Timer(TimeSpan.FromSeconds(delay))
            .Subscribe(_ =>
            {
                PanelType panelType;
                
                // The fortune panel is forced only while spin.WasForceShown is false and the
                // effect cooldown has run out; setting the flag keeps it from being forced again.
                // In every other case the main menu opens.
                if (effect.CooldownTime.Value <= 0 && !spin.WasForceShown)
                {
                    panelType = PanelType.FortunePanel;
                    spin.WasForceShown = true;
                }
                else
                {
                    panelType = PanelType.MainMenuPanel;
                }
                
                // The panel is queued before GameOverEvent, so listeners receive the open-panel
                // event first.
                EventSystem.Default.Queue(Events.UI.OpenPanel(panelType));
                EventSystem.Default.Queue(new GameOverEvent());
                _player.SetActive(false);

                _spawnController.StopSpawn();

                _locationController.StopLocationTimer();

                EasyTouch.SetEnableUIDetection(true);
            });
    }

    private void OnRevive(RevivePlayerEvent revivePlayerEvent)
    {
        InitializeAtStartup();
    }

    private void OnGameOver(GameOverEvent gameOverEvent)
    {
        // Game over clears the score and goes back to the first location, which resets that
        // location.
        _profile.Score.ResetScore();

        _locationController.FirstLocation();
    }

    private void OnSwitchLocation(BossDefeatedEvent bossDefeatedEvent)
    {
        // A boss defeat advances the rotation and resets the spawner for the new location.
        _locationController.NextLocation();
        _spawnController.ResetSpawner();
    }

    private void OnSpawnBoss(SpawnBossEvent spawnBossEvent)
    {
        _spawnController.SpawnBoss();
    }

    private void OnBonusActivate(EventBonusActivate e)
    {
        // Only SlowMotion changes time here; other effects are handled by listeners such as
        // PlayerController.
        if (e.effect == Effects.SlowMotion)
        {
            EnableSlowMotion(true);
        }
    }

    private void OnBonusDeactivate(EventBonusDeactivate e)
    {
        if (e.effect == Effects.SlowMotion)
        {
            EnableSlowMotion(false);
        }
    }

    public void Subscribe()
    {
        EventSystem.Default.AddListener<EventStartGame>(StartGame);
        EventSystem.Default.AddListener<EventPlayerDeath>(OnDeathPlayer);
        EventSystem.Default.AddListener<RevivePlayerEvent>(OnRevive);
        EventSystem.Default.AddListener<GameOverEvent>(OnGameOver);
        EventSystem.Default.AddListener<EventBonusActivate>(OnBonusActivate);
        EventSystem.Default.AddListener<EventBonusDeactivate>(OnBonusDeactivate);
    }

    public void Unsubscribe()
    {
        EventSystem.Default.RemoveListener<EventStartGame>(StartGame);
        EventSystem.Default.RemoveListener<EventPlayerDeath>(OnDeathPlayer);
        EventSystem.Default.RemoveListener<RevivePlayerEvent>(OnRevive);
        EventSystem.Default.RemoveListener<GameOverEvent>(OnGameOver);
        EventSystem.Default.RemoveListener<EventBonusActivate>(OnBonusActivate);
        EventSystem.Default.RemoveListener<EventBonusDeactivate>(OnBonusDeactivate);
    }
}
