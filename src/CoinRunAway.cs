/*
 * Moves a 2D rigidbody sideways at the shared running speed once it has been hit more than twice.
 * Update recomputes the run flag from the collision counter every frame, so a value written
 * through CanRun lasts at most one frame, and FixedUpdate sets velocity only while the flag is on.
 */
using UnityEngine;

public class CoinRunAway : MonoBehaviour
{
    public int CollisionCounter
    {
        get => _collisionCounter;
        set => _collisionCounter = value;
    }
    public bool CanRun { get => _canRun; set => _canRun = value; }
    private Rigidbody2D _rigidbody2D;
    private bool _canRun;
    private int _runningDirection;
    private int _collisionCounter;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _canRun = false;
        _runningDirection = -1;
        _collisionCounter = 0;
    }

    /// <summary>
    /// Counts a hit and picks a direction: true gives -1 (left), false gives 1 (right).
    /// </summary>
    private void ChangeRunningDirevtion(bool directionLeft)
    {
        _collisionCounter++;
        if (directionLeft)
        {
            _runningDirection = -1;
        }
        else
        {
            _runningDirection = 1;
        }
    }
    private void FixedUpdate()
    {
        if (_canRun)
        {
            _rigidbody2D.velocity = new Vector2(_runningDirection * CoinSettings.Instance.RunningSpeed, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        _canRun = _collisionCounter > 2;

    }
}
