// Stand-in for the game's own two logo classes that the LogoFlickerFix plugin reads and writes.
using TMPro;
using UnityEngine;

public class TubeBloomPrePassLight : MonoBehaviour
{
    public Color color { get; set; }
}

/// <summary>
/// Switches each frame between its on look and its off look; the game's delays are held but not
/// timed here.
/// </summary>
public class FlickeringNeonSign : MonoBehaviour
{
#pragma warning disable 0169, 0649
    private float _minOnDelay, _maxOnDelay, _minOffDelay, _maxOffDelay;
    private TMP_FontAsset _onFont, _offFont;
    private Color _onColor, _offColor;
    private TextMeshPro _text;
    private TubeBloomPrePassLight _light;
#pragma warning restore 0169, 0649
    private bool _on;

    private void Update()
    {
        _on = !_on;
        _text.font = _on ? _onFont : _offFont;
        _text.color = _on ? _onColor : _offColor;
        _light.color = _on ? _onColor : _offColor;
    }
}
