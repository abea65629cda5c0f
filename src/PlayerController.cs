/*
 * Moves the player sideways at a constant speed and reverses direction on each touch or Turn
 * obstacle. It reports deaths, danger zones and coin pickups through EventSystem.Default. Zenject
 * calls Construct, which reads the profile, runs Initialize for scene references, then watches the
 * selected character name so SelectCharacter swaps the skeleton whenever it changes. Bonus events
 * show or hide the shield, magnet and slow-motion objects, and the shield flag also makes
 * obstacles harmless. Speed is multiplied by _speedScale, which a Stasic hit lowers for a limited
 * time and GameController sets for slow motion.
 */
using System;
using HedgehogTeam.EasyTouch;
using UniRx;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Spine.Unity;

public class PlayerController : MonoBehaviour, IEventListener{
    /// <summary>
    /// Sibling found under the parent and moved to the player's position every frame.
    /// </summary>
    private Transform effectsRoot;

    public GameObject CoinMagnet;
    public GameObject Shield;
    public GameObject SlowMotion;

    /// <summary>
    /// Units per second at a speed scale of 1; a Stasic hit at 0.7 gives 2.17.
    /// </summary>
    private const float speed = 3.1f;
    private const float deathPlayerDelay = 1f;

    private float _speedScale = 1f;
    private float _maxSlowMoDur;

    private Vector3 _direction;
    private Vector3 _defaultPosition;

    private ObjectPoolSystem _poolSystem;

    private Transform _deathTransform;
    private SkeletonAnimation _skeletonAnimation;
    private Rigidbody2D _rigidbody2D;

    private CharacterContext _characterContext;

    private bool _isActiveShield;
    /// <summary>
    /// Stasis state: while it is true, _slowMoDur adds frame time until it passes _maxSlowMoDur.
    /// </summary>
    private bool _playerSlowMo;
    private float _slowMoDur;
    private Skin skin;
    private Health health;
    private Score score;

    [Zenject.Inject]
    public void Construct(FactoryProfile factoryProfile)
    {
        var profile = factoryProfile.Get();

        skin = profile.Skin;
        health = profile.Health;
        score = profile.Score;

        // Initialize has to run first, because it sets _skeletonAnimation, which SelectCharacter
        // uses when the watch below emits.
        Initialize();

        // ObserveEveryValueChanged checks the value every frame and also emits the current value
        // at once. The character is therefore applied on construction as well as on every later
        // change.
        this.ObserveEveryValueChanged(x => skin.SelectedCharacterName)
                  .Subscribe(character =>
                  {
                      SelectCharacter(character);
                  });
        Subscribe();
    }

    public void Initialize()
    {
        Installer.Instance.ResourceLoader.ObjectLoader.Camera.Target = this.transform;

        _characterContext = Installer.Instance.ResourceLoader.CharacterPool[skin.SelectedCharacterName];

        _poolSystem = Installer.Instance.ObjectPoolSystem;

        _deathTransform = Installer.Instance.ResourceLoader.ObjectLoader.DeathTransform;
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        _rigidbody2D = GetComponent<Rigidbody2D>();

        _defaultPosition = transform.position;

        _direction = Vector3.right;
        _maxSlowMoDur = 2f;

        // Lookup by name; the parent has to hold a child named EffectsRoot, which Update moves
        // every frame.
        effectsRoot = transform.parent.Find("EffectsRoot");

        EnableTap();
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);

        if (value)
        {
            transform.position = _defaultPosition;
            _direction = Vector3.right;

            // A start or revive always moves right and uses the character's default facing.
            RotateCharacter(_characterContext.DefaultDirection);
        }
        else
        {
            // When hidden, the player sits at x 0 at the starting height.
            transform.position = new Vector3(0, _defaultPosition.y);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.transform.tag)
        {
            case "RaftSide":
                break;

            case "Danger":

                // The danger event fires 0.15 seconds later, and only if health still reports the
                // player alive at that point.
                Observable.Timer(TimeSpan.FromSeconds(0.15f))
                    .Where(_ => health.IsAlive)
                    .Subscribe(_ =>
                    {
                        EventSystem.Default.Queue(EventDangerAreaEnter.New(skin.SelectedCharacterName));
                    });
                break;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        var collisionObject = collision.gameObject;

        switch (collision.gameObject.tag)
        {
            case "Coin":
                var coin = collisionObject.GetComponent<ComponentCash>().Value;
                EventSystem.Default.Queue(new CashCollectEvent(coin, IncomeSource.Ingame));
                break;

            case "Bonus":
                break;

            case "Obstacle":
                
                var effect = collisionObject.GetComponent<BaseObstacle>().Effect;

                // While the shield is up, every obstacle effect is ignored, Turn and Stasic
                // included.
                if (_isActiveShield)
                {
                    break;
                }

                switch (effect)
                {
                    case Effects.Damage:
                             Death(DeathContext.Ground, collisionObject.GetComponent<ComponentGenerationData>().Value);
                        break;

                    case Effects.Stasic:
                        Statis();
                        break;

                    case Effects.Turn:
                        TurnAround();
                        break;
                }
                break;
        }
    }

    private void TurnAround()
    {
        _direction = _direction == Vector3.right ? Vector3.left : Vector3.right;
        RotateCharacter();
    }

    public void Statis()
    {
        SetSpeedScale(0.7f);
        _playerSlowMo = true;
        _slowMoDur = 0f;
    }

    public void SelectCharacter(CharacterType type)
    {
        _characterContext = Installer.Instance.ResourceLoader.CharacterPool[type];

         _direction = Vector3.right;
        RotateCharacter(_characterContext.DefaultDirection);
        _skeletonAnimation.skeletonDataAsset = _characterContext.CharacterSkeleton;
        _skeletonAnimation.Initialize(true);
    }

    private void Death(DeathContext deathContext, GenerationData generationData = null)
    {
        // An immortal player ignores both ground and water deaths.
        if (health.IsImmortal)
        {
            return;
        }
       

        var particle = _poolSystem.Spawn(PoolableType.ParticleExplosionPlayer);
        particle.SetPosition(transform.position);
        // The explosion particle goes back to the pool after deathPlayerDelay.
        Observable.Timer(TimeSpan.FromSeconds(deathPlayerDelay)).Subscribe(_ => _poolSystem.Recycle(particle));

        SetActive(false);

        // Water deaths carry generation data with IDs of -1 and GenerationType.None.
        if (generationData == null)
            generationData = new GenerationData()
            {
                BossPackID = -1,
                ID = -1,
                GenerationType = GenerationType.None,
            };

        // The score sent is the current value at the moment of death.
        EventSystem.Default.Queue(EventPlayerDeath.New(score.Current.Value, generationData, deathContext));

        // Clears any Stasic slowdown so the next life starts at normal speed.
        _playerSlowMo = false;
        SetSpeedScale(1f);
        _slowMoDur = 0f;
    }
    
    private void EnableTap()
    {
        EasyTouch.On_TouchStart += OnTouch;
    }

    private void Update()
    {
        effectsRoot.position = transform.position;

        if (!gameObject.activeSelf)
        {
            return;
        }

        // Falling below the DeathTransform's height counts as a water death.
        if (transform.position.y < _deathTransform.position.y)
        {
            Death(DeathContext.Water);
        }

        // The step uses Time.deltaTime, which already includes Time.timeScale, and is then
        // multiplied by _speedScale. At both scales 1 the player covers 3.1 units per second.
        _rigidbody2D.position += new Vector2(_direction.x, _direction.y) * speed * Time.deltaTime * _speedScale;

        if (_playerSlowMo)
            _slowMoDur += Time.deltaTime;

        // After a little over two seconds of stasis the speed scale goes back to 1, whatever scale
        // was set in between.
        if (_slowMoDur > _maxSlowMoDur)
        {
            _playerSlowMo = false;
            SetSpeedScale(1f);
            _slowMoDur = 0f;
        }
    }

    public void OnTouch(Gesture gesture)
    {
        // Every touch start reverses direction, wherever on the screen it lands.
        _direction = _direction == Vector3.right ? Vector3.left : Vector3.right;
        RotateCharacter();
    }

    private void RotateCharacter(float xDirection = 0f)
    {
        // With no argument the sign of the x scale flips to mirror the sprite; a nonzero argument
        // sets the x scale outright. In both cases y is set to 1 and z to 0.
        transform.localScale = xDirection == 0 ? new Vector3(-transform.localScale.x, 1f) : new Vector3(xDirection, 1f);
    }

    public void ActivateShield()
    {
        _isActiveShield = true;
        Shield.SetActive(true);
    }

    public void DeactivateShield()
    {
        _isActiveShield = false;
        Shield.SetActive(false);
    }

    public void ActivateMagnet()
    {
        CoinMagnet.SetActive(true);
    }

    public void DeactivateMagnet()
    {
        CoinMagnet.SetActive(false);
    }

    public void ActivateSlowMotion()
    {
        SlowMotion.SetActive(true);
    }

    public void DeactivateSlowMotion()
    {
        SlowMotion.SetActive(false);
    }

    public void SetSpeedScale(float value)
    {
        _speedScale = value;
        // The animation speed follows the movement scale.
        _skeletonAnimation.AnimationState.TimeScale = value;
    }

    private void OnBonusDeactivate(EventBonusDeactivate e)
    {
        switch (e.effect)
        {
            case Effects.Shield:
                DeactivateShield();
                break;

            case Effects.SlowMotion:
                DeactivateSlowMotion();
                break;

            case Effects.ResourceMagnit:
                DeactivateMagnet();
                break;
        }
    }

    private void OnBonusActivate(EventBonusActivate e)
    {
        switch (e.effect)
        {
            case Effects.Shield:
                ActivateShield();
                break;

            case Effects.SlowMotion:
                ActivateSlowMotion();
                break;

            case Effects.ResourceMagnit:
                ActivateMagnet();
                break;
        }
    }

    public void Subscribe()
    {
        EventSystem.Default.AddListener<EventBonusActivate>(OnBonusActivate);
        EventSystem.Default.AddListener<EventBonusDeactivate>(OnBonusDeactivate);
    }

    public void Unsubscribe()
    {
        EventSystem.Default.RemoveListener<EventBonusActivate>(OnBonusActivate);
        EventSystem.Default.RemoveListener<EventBonusDeactivate>(OnBonusDeactivate);
    }

    private void OnDestroy()
    {
        // Removes the static EasyTouch handler that Initialize added.
        EasyTouch.On_TouchStart -= OnTouch;
        Unsubscribe();
    }
}
