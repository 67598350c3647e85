using UnityEngine;

/// <summary>
/// Animated "..." loading dots
/// </summary>
public class LoadingDots : MonoBehaviour
{
	private const float _dotTime = 0.6f;
	private const int _numDots = 3;

	private SpriteText _sprText;
	private int _currentNumDots;
	private float _timer;
	
	void Awake()
	{
		_sprText = GetComponent<SpriteText>();
	}
	
	void Update()
	{
		_timer -= Time.deltaTime;
		if (_timer <= 0f)
		{
			// Adding rather than resetting keeps leftover overshoot, so dot timing doesn't drift
			// with frame rate.
			_timer += _dotTime;
			UpdateDotText();
		}
	}
	
	void UpdateDotText()
	{
		// Cycles the count 0 to _numDots, so the label shows "", ".", ".." and "...".
		_currentNumDots = (_currentNumDots + 1) % (_numDots + 1);
		_sprText.Text = new string('.',_currentNumDots);
	}
}
