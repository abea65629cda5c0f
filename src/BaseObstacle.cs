/*
 * Runs a pooled obstacle whose Spine skeleton plays one fixed fly animation and which removes
 * itself when it hits certain tagged objects. Initialize caches the body, the shared pool system
 * and the skeleton. A collision picks a death context, and Death then does four things in turn: it
 * spawns a matching particle from the same pool, schedules that particle's recycling, queues a
 * destroy event with type, context and size, and returns this obstacle to the pool.
 */
using Spine.Unity;
using UniRx;
using UnityEngine;

public class BaseObstacle : MonoBehaviour, IPoolable
{
    #region Fields

    private const int speed = 100;
    private const string MeteorAnimation = "Fly3";

    private Rigidbody2D _rigidbody2D;
    private ObjectPoolSystem _pool;
    private SkeletonAnimation _skeletonAnimation;

    public ProjectileSize Size;

    #endregion

    #region Properties

    public virtual PoolableType Type => ObstacleType.ToPoolable();

    public ObstacleType ObstacleType { get; set; }

    public Effects Effect { get; set; }

    public Transform Transform => transform;

    #endregion

    #region Methods

    #region Unity event-functions

    /// <summary>
    /// Must run before the first collision, because Death reads _pool and would fail if it were
    /// still unset.
    /// </summary>
    public void Initialize()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _pool        = Installer.Instance.ObjectPoolSystem;

        _skeletonAnimation           = GetComponent<SkeletonAnimation>();
        _skeletonAnimation.AnimationName = MeteorAnimation;
    }

    void Start ()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "Player":
            case "Shield":
                {
                    Death(DeathContext.Ground);
                    break;
                }
            case "Raft":
                {
                    // The shake direction is the sign of the x position: x = -3 gives -1, and x =
                    // 0 gives 1 under Mathf.Sign.
                    EventSystem.Default.Queue(new CameraShakeEvent(Mathf.Sign(transform.position.x)));
                    Death(DeathContext.Ground);
                    break;
                }
            case "Wave":
                {
                    Death(DeathContext.Water);
                    break;
                }
            case "Coin":
                {
                    // Only coins that carry a ComponentDestroyTrigger end the obstacle; other
                    // coins and unlisted tags leave it untouched.
                    if (collision.gameObject.GetComponent<ComponentDestroyTrigger>())
                    {
                        Death(DeathContext.Ground);
                    }
                    break;
                }
        }
    }

    #endregion

    void Death(DeathContext deathContext)
    {
        // Ground deaths use an explosion matched to the meteor colour; water deaths always use the
        // water particle.
        var particleType = deathContext == DeathContext.Ground ? GetParticlePoolableType(Type) : PoolableType.ParticleWater;
        var particle = _pool.Spawn(particleType);
        particle.SetPosition(transform.position);
        
        var particleDuration = 1.8f;
        // The particle is recycled 1.8 seconds later on a UniRx timer, while this obstacle itself
        // is recycled at once below.
        Observable.Timer(System.TimeSpan.FromSeconds(particleDuration)).Subscribe(_ =>
        {
            _pool.Recycle(particle);
        });

        EventSystem.Default.Queue(EventProjectileDestroy.New(ObstacleType, deathContext, Size));

        Destroy();
    }

    public void Destroy()
    {
        _pool.Recycle(this);
    }

    private void Update ()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
    }

    public void SetActive(bool value)
    {
        this.gameObject.SetActive(value);
    }

    public void SetParent(Transform parent)
    {
        this.transform.SetParent(parent);
    }

    public void SetPosition(Vector3 position)
    {
        this.transform.position = position;
    }

    static PoolableType GetParticlePoolableType(PoolableType type)
    {
        switch (type)
        {
            case PoolableType.MeteorRed:
                return PoolableType.ParticleExplosionRed;
            case PoolableType.MeteorGreen:
                return PoolableType.ParticleExplosionGreen;
            case PoolableType.MeteorBlue:
                return PoolableType.ParticleExplosionBlue;
            // Types other than the three meteor colours fall back to the red explosion.
            default:
                return PoolableType.ParticleExplosionRed;
        }
    }

    public PoolableType ParticleType()
    {
        return GetParticlePoolableType(Type);
    }

    #endregion
}
