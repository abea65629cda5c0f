using DG.Tweening;
using UnityEngine;

public class Background
{
    private const int LayerKinds = 3;

    private readonly ResourceLoader _resourceLoader;
    private readonly GameObject[] _layers;
    private readonly Vector3[] _startPositions;

    public Background(Location location, ResourceLoader resourceLoader)
    {
        _resourceLoader = resourceLoader;
        _layers = location.GetBackgrounds();
        _startPositions = new Vector3[_layers.Length];
        for (int i = 0; i < _layers.Length; i++)
        {
            _startPositions[i] = _layers[i].transform.position;
        }
    }

    public void EnableAtStart()
    {
        for (int i = 0; i < _layers.Length; i++)
        {
            _layers[i].transform.DOKill();
            _layers[i].transform.position = _startPositions[i];
            _layers[i].SetActive(true);
        }
    }

    public void Disable()
    {
        foreach (var layer in _layers)
        {
            layer.transform.DOKill();
            layer.SetActive(false);
        }
    }

    public void MoveToLeftEdge()
    {
        for (int i = 0; i < _layers.Length; i++)
        {
            var layer = _layers[i];
            if (!layer.activeSelf)
            {
                continue;
            }

            layer.transform.DOKill();
            layer.transform.DOMoveX(_startPositions[i].x - _resourceLoader.LocationSwitchDistance * GetSpeed(i), _resourceLoader.SwitchLocationTime)
                .OnComplete(() => layer.SetActive(false));
        }
    }

    /// <summary>
    /// One place per layer kind (front, back, middle); a kind this background lacks is placed
    /// beside its front layer.
    /// </summary>
    public Vector3[] GetPositionsForNextBackground()
    {
        var positions = new Vector3[LayerKinds];
        for (int i = 0; i < LayerKinds; i++)
        {
            var start = i < _startPositions.Length ? _startPositions[i] : _startPositions[0];
            positions[i] = new Vector3(start.x + _resourceLoader.LocationSwitchDistance * GetSpeed(i), start.y, start.z);
        }

        return positions;
    }

    public void StartMoving(Vector3[] positions)
    {
        for (int i = 0; i < _layers.Length; i++)
        {
            var transform = _layers[i].transform;
            transform.DOKill();
            transform.position = new Vector3(positions[i].x, _startPositions[i].y, _startPositions[i].z);
            _layers[i].SetActive(true);
            transform.DOMoveX(_startPositions[i].x, _resourceLoader.SwitchLocationTime);
        }
    }

    private float GetSpeed(int layer)
    {
        switch (layer)
        {
            case 0:
                return _resourceLoader.SpeedFrontBackground;
            case 1:
                return _resourceLoader.SpeedBackBackground;
            default:
                return _resourceLoader.SpeedMiddleBackground;
        }
    }
}
