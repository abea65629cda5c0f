/*
 * Supplies the Profile through the injected SaveController, loading it on the first Get and
 * returning that cached instance afterwards.
 */
using UnityEngine;
using Zenject;

public class FactoryProfile : FactoryBase<Profile>
{
    [Inject]
    private SaveController _saveController;
    private Profile profile;

    public override Profile Get()
    {
        if (profile == null)
        {
            profile = _saveController.GetProfile();
        }
        return profile;
    }
}

/// <summary>
/// Base for factories that produce a T through Get.
/// </summary>
public abstract class FactoryBase<T>
{
    public abstract T Get();
}
