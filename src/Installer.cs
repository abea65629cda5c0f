/*
 * Registers the game's services in the Zenject container and, while playing, loads the GUI scene
 * additively. It also keeps a static Instance and turns CameraShakeEvent broadcasts into a camera
 * rotation shake. The object pool is built from the loader's DeathTransform before the loader is
 * initialized, and both are bound as instances and passed to GameController as arguments.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class Installer : MonoInstaller, IEventListener
{
	public static Installer Instance;
	/// <summary>
	/// Both resolve from the container on each access, so they work only after InstallBindings has
	/// run.
	/// </summary>
	[HideInInspector] public PlayerController Player => Container.Resolve<PlayerController>();
	public GameController GameController => Container.Resolve<GameController>();

	public ResourceLoader ResourceLoader;
	public ObjectPoolSystem ObjectPoolSystem;

	public override void InstallBindings()
	{
		// Instance and the event listener are set before any binding is made.
		Instance = this;
		Subscribe();

		ObjectPoolSystem = new ObjectPoolSystem(ResourceLoader.ObjectLoader.DeathTransform);
		ResourceLoader.Initialize();

		Container.Bind<AdService>().AsSingle();
		Container.Bind<IAdHandler>().To<AdHandler>().AsSingle();
		Container.Bind<IAdProvider>().To<UnityAdsProvider>().AsSingle();
		Container.Bind<SoundSystem>().AsSingle();
		Container.Bind<Language>().AsSingle().WithArguments(new LocalizationModel());
		Container.Bind<BossSpawner>().AsSingle();
		Container.Bind<BonusController>().AsSingle();
		Container.Bind<HardController>().AsSingle();
		Container.Bind<Health>().AsSingle();
		Container.Bind<Score>().AsSingle();
		Container.Bind<Spin>().AsSingle();
		Container.Bind<Effect>().AsSingle();
		Container.Bind<Skin>().AsSingle();
		Container.Bind<World>().AsSingle();
		Container.Bind<Lootboxery>().AsSingle();
		Container.Bind<Sound>().AsSingle();
		Container.Bind<Gravity>().AsSingle();
		// NonLazy bindings are built when the container finishes installing; the rest are built on
		// first resolve.
		Container.Bind<Raft>().AsSingle().NonLazy();
		Container.Bind<GameTime>().AsSingle();
		Container.Bind<Profile>().AsSingle();
		Container.Bind<AnalyticsController>().AsSingle().NonLazy();
		Container.Bind<SaveController>().AsSingle();
		Container.Bind<FactoryProfile>().AsSingle().NonLazy();

		// A new copy of the Player prefab is created and its PlayerController component is bound
		// as the single instance.
		Container.Bind<PlayerController>().FromComponentInNewPrefab(Resources.Load("Prefabs/Player")).AsSingle();
		Container.Bind<SoundController>().AsSingle().NonLazy();
		Container.BindInterfacesAndSelfTo<GameController>().AsSingle()
			.WithArguments(ResourceLoader, ObjectPoolSystem).NonLazy();
		Container.Bind<MetaTimeController>().AsSingle().NonLazy();
		Container.BindInstance(ObjectPoolSystem).AsSingle();
		Container.BindInstance(ResourceLoader).AsSingle();
		Container.BindInstance(ResourceLoader.ObjectLoader).AsSingle();
		Container.BindInterfacesAndSelfTo<LocationController>().AsSingle();
		Container.Bind<SpawnController>().AsSingle();
		Container.Bind<Bank>().AsSingle();

		// Guarded so the GUI scene is loaded only in play mode.
		if (Application.isPlaying) {
			SceneManager.LoadScene("GUI", LoadSceneMode.Additive);
		}
	}

	private void CameraShake(CameraShakeEvent cameraShakeEvent)
	{
		// The X strength scales with the event's SignVelocity; the shake lasts 0.6 seconds with 10
		// vibrations and 90 degrees of randomness.
		ResourceLoader.ObjectLoader.Camera.transform.DOShakeRotation(0.6f,
			new Vector3(cameraShakeEvent.SignVelocity * 0.6f, 0.5f, 0f), 10, 90f);
		ResourceLoader.ObjectLoader.Camera.transform.rotation = Quaternion.identity;
	}
	
	private void OnApplicationQuit()
    {
	    // Removes the listener that InstallBindings added through Subscribe.
	    Unsubscribe();
    }

    public void Subscribe()
    {
        EventSystem.Default.AddListener<CameraShakeEvent>(CameraShake);
    }

    public void Unsubscribe()
    {
        EventSystem.Default.RemoveListener<CameraShakeEvent>(CameraShake);
    }
}
