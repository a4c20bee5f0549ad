/*
 * Shows a score change as floating UI text. Setup must be called first to set the text, color and
 * anchor position. Each frame, the text rises one world unit per second above the player's
 * position at spawn time, is projected to screen space, fades out linearly, and is destroyed after
 * maxAgeSeconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEventText : MonoBehaviour {
    private BotFitnessController.BotFitnessScoreEvent botFitnessScoreEvent;
    public Text scoreText;

    protected int maxAgeSeconds = 2;
    protected float ageSeconds = 0;
    protected Player player;
    protected Vector3 startPos;

    void Start() {
    }

    public void Setup(BotFitnessController.BotFitnessScoreEvent _botFitnessScoreEvent, Player _player) {
        botFitnessScoreEvent = _botFitnessScoreEvent;
        player = _player;
        scoreText.text = _botFitnessScoreEvent.scoreEffect.ToString();

        // A zero effect is shown in red, the same as a negative one.
        if (_botFitnessScoreEvent.scoreEffect > 0) {
            scoreText.color = Color.green;
        } else {
            scoreText.color = Color.red;
        }

        // Only the spawn position is stored, so the text does not follow the player as it moves.
        startPos = player.transform.position;
    }

    void Update() {
        if (ageSeconds > maxAgeSeconds) {
            gameObject.SetActive(false);
            Destroy(gameObject);
            Destroy(this);
        }

        ageSeconds += Time.deltaTime;

        transform.position = Camera.main.WorldToScreenPoint(startPos + new Vector3(0, ageSeconds));
        
        Color scaledColor = scoreText.color;
        // With maxAgeSeconds of 2, alpha is 0.5 at one second and reaches 0 at two.
        scaledColor.a = 1 - (ageSeconds / maxAgeSeconds);
        scoreText.color = scaledColor;
    }
}
