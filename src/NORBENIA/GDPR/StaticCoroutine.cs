using System.Collections;
using UnityEngine;

namespace NORBENIA.GDPR
{

public class StaticCoroutine : MonoBehaviour
{
    private static StaticCoroutine runner;

    public static Coroutine DoCoroutine(IEnumerator routine)
    {
        if (runner == null)
        {
            var runnerObject = new GameObject("[StaticCoroutine]");
            DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<StaticCoroutine>();
        }

        return runner.StartCoroutine(routine);
    }

    public static void Clear()
    {
        if (runner != null)
        {
            runner.StopAllCoroutines();
            Destroy(runner.gameObject);
        }

        runner = null;
    }
}
}
