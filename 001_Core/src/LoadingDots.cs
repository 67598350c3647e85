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
		// Modulo 3 cycles the count 0,1,2, so the label shows "", ".", ".." and never three dots.
		_currentNumDots = (_currentNumDots + 1) % _numDots;
		_sprText.Text = new string('.',_currentNumDots);
	}
}
