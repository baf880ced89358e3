using UnityEngine;
using UnityEngine.UI;

public class TextBubble : MonoBehaviour
{
    [SerializeField] private GameObject _bubble;
    [SerializeField] private Text _text;

    private float _hideTime;

    /// <summary>
    /// A newer text replaces the shown one and restarts the time.
    /// </summary>
    public void Show(string text, float time)
    {
        _text.text = text;
        _bubble.SetActive(true);
        _hideTime = Time.time + time;
    }

    private void Update()
    {
        if (_bubble.activeSelf && Time.time >= _hideTime)
            _bubble.SetActive(false);
    }
}
