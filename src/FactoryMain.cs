/*
 * Builds poolable game objects from Resources prefabs: bonuses by effect name, coins that carry
 * one unit of soft cash, and obstacles picked at random from a per-type context asset. Each method
 * instantiates the prefab, attaches or fills the components it needs, and calls Initialize last so
 * that it sees the fields already set.
 */
using System;
using UnityEngine;

public class FactoryMain
{
	public static Bonus CreateBonus(Effects effectType)
	{
		// The path is built from the enum name, so each Effects value needs a prefab at
		// Prefabs/Bonus/<name>.
		var gameObject = UnityEngine.Object.Instantiate(Resources.Load($"Prefabs/Bonus/{effectType}")) as GameObject;
		var instance = gameObject.GetComponent<Bonus>();
		instance.EffectType = effectType;
		instance.Initialize();
		return instance;
	}

	public static IPoolable CreateCoin()
	{
		var prefab = Resources.Load("Prefabs/Coin") as GameObject;
		var gameObject = UnityEngine.Object.Instantiate(prefab);
		gameObject.AddComponent<ComponentCash>().Initialize(new Cash(Currency.Soft, 1));
		IPoolable coin = gameObject.GetComponent<Coin>();
		coin.Initialize();
		return coin;
	}

	public static IPoolable CreateObstacle(ObstacleType obstacleType)
	{
		var context = (ObstacleContext) Resources.Load($"Prefabs/Obstacle/{obstacleType}");
		var prefab = context.Prefabs.GetRandom();
		var gameObject = UnityEngine.Object.Instantiate(prefab);
		gameObject.AddComponent<ComponentGenerationData>();
		var instance = gameObject.GetComponent<BaseObstacle>();
		instance.Effect = context.Effect;
		instance.ObstacleType = obstacleType;

		if (IsMeteor(obstacleType)) {
			var contextMeteor = (MeteorContext) Resources.Load("Prefabs/Obstacle/Meteor/Meteor Context");
			gameObject.GetComponent<MeteorView>()
				.Initialize(contextMeteor)
				.SetColor(obstacleType);
			
			// The size comes from the chosen prefab's place in the context list, so the list order
			// must match ProjectileSize; index 2 gives (ProjectileSize)2.
			instance.Size = (ProjectileSize)context.Prefabs.IndexOf(prefab);
		}

		instance.Initialize();
		return instance;
	}

	private static bool IsMeteor(ObstacleType obstacleType)
	{
		return obstacleType == ObstacleType.MeteorBlue 
		       || obstacleType == ObstacleType.MeteorGreen 
		       || obstacleType == ObstacleType.MeteorRed;
	}
}
