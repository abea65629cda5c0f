/*
 * Polls the sibling Toggle every frame while enabled and mirrors its isOn into the Animator's
 * "IsOn" bool.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

[RequireComponent(typeof(Toggle))]
public class ComponentToggleAnimationBinder : MonoBehaviour
{
    private Toggle toggle;
    private Animator animator;
    private CompositeDisposable disposables = new CompositeDisposable();

    private void Awake()
    {
        animator = GetComponent<Animator>();
        toggle = GetComponent<Toggle>();
    }

    private void OnEnable()
    {
        // ToReactiveProperty only pushes when the polled value changes, so the per-frame poll does
        // not reset the bool every frame.
        Observable.EveryUpdate()
            .Select(_ => toggle.isOn)
            .ToReactiveProperty()
            .AddTo(disposables)
            .ReplaceFirst(delegate
            {
                var name = toggle.isOn ? "On" : "Off";
                // Jumps straight to the "On" or "Off" state on layer 0 at normalized time 0
                // instead of transitioning.
                animator.Play(name, 0, 0);
                animator.SetBool("IsOn", toggle.isOn);
            }).Subscribe(value => animator.SetBool("IsOn", value))
            .AddTo(disposables);
    }

    private void OnDisable()
    {
        // Clear, not Dispose, so the same CompositeDisposable takes new subscriptions on the next
        // OnEnable.
        disposables.Clear();
    }
}
