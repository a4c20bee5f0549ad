/*
 * Bot body that colours itself by health, reports noise contacts, shows floating score text and
 * removes itself from the bot manager soon after dying. Start hooks the health and destroy
 * listeners before the base Start runs, then records the spawn point and initialises the bot
 * controller. SetBotBiology must be called before Start, because the colour depends on the
 * biology. Clicking the bot makes the camera follow it and opens the bot detail menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/**
 * Player
 */
public class Player : EntityObject {

	public float restartLevelDelay = 1f;
	protected SpriteRenderer spriteRenderer;

	public int wallDamage = 1;

	private Animator animator;                  //Used to store a reference to the Player's animator component.
	private int energy;

	public BotController bot;
	public Vector3 startVector;
	public BotBiology botBiology;
	public bool isBeingFollowed;

	/**
	 * Init
	 */
	protected new void Start() {

		//Get a component reference to the Player's animator component
		animator = GetComponent<Animator>();
		spriteRenderer = GetComponent<SpriteRenderer>();


		onHealthChange.AddListener( HealthChangeEvent );
		onDestroy.AddListener( DestroyEvent );
		base.Start();

		UpdateColor();

		startVector = base.transform.position;
		bot.InitSpawned();

	}

	/**
	 * Fetch the save bot data
	 */
	public void SetBotBiology( BotBiology _botBiology) {
		botBiology = _botBiology;
	}

	void OnDisable() {
	}

	/**
	 * This is triggered when i'm destoyed
	 */
	protected void DestroyEvent( WorldEvent worldEvent ) {
		// Removal waits about one second's worth of ticks. With secondsBetweenTicks at 0.5 the
		// timer runs round(2.0) = 2 ticks before DetachMe.
		AttachTickable( new Timer( ( int ) Mathf.Round( 1.00f / GameManager.instance.gameConfigData.secondsBetweenTicks ), DetachMe ) );
	}


	/**
	 * Helper fn to destroy myself after some time period.
	 */
	public void DetachMe() {
		// The object is deactivated rather than destroyed, and the bot is then dropped from the
		// bot manager by its id.
		this.gameObject.SetActive( false );

		// We have removed ourselves from the graph :)
		GameManager.instance.botManager.Remove( bot.id );
	}

	/**
	 * trigger on noise tile
	 */
	protected override void OnTriggerEnter2D( Collider2D colider2d ) {
		//if we hit a noise
		var noise = colider2d.gameObject.GetComponent<NoiseObject>();
		if ( noise ) {

			// A noise contact raises only a world event and returns early, so the base tile
			// handling does not run for it.
			WorldNoiseEvent worldEvent = new WorldNoiseEvent( "NOISE_ENTER", this );
			worldEvent.colider2d = colider2d;
			worldEvent.noiseObject = noise;
			onWorldEvent.Invoke( worldEvent );
			return;
		}

		base.OnTriggerEnter2D( colider2d );
	}


	/**
	 * trigger on health
	 */
	protected void HealthChangeEvent( WorldEvent worldEvent ) {
		UpdateColor();
	}

	/**
	 * Health is the lower
	 */
	protected void UpdateColor() {
		// Health 100 maps to 1.0. Each channel is 1 minus the biology value scaled by health, so a
		// channel of 0.8 at health 50 gives 0.6, and a bot at zero health turns white.
		float healthPercent = health * 0.01f;

		Color color = new Color( 1 - botBiology.r * healthPercent, 1 - botBiology.g * healthPercent, 1 - botBiology.b * healthPercent );
		spriteRenderer.color = color;

	}


	/**
	 * Ticker
	 */
	public override void Update() {

		base.Update();
	}


	/**
	 * Track when you click on me
	 */
	protected void OnMouseDown() {
		GameManager.instance.cameraManager.player = this.gameObject;
		GameManager.instance.menuManager.ShowBotDetail( this.bot );
	}



	public void ScoreEvent( BotFitnessController.BotFitnessScoreEvent botFitnessScoreEvent ) {
		// Events with no score effect show no text.
		if ( botFitnessScoreEvent.scoreEffect.Equals( 0.0f ) ) {
			return;
		}

		GameObject scoreEventObject = Instantiate( GameManager.instance.prefabManager.scoreEventText );
		scoreEventObject.transform.SetParent(null);
		
		scoreEventObject.SetActive( true );
		// The text is parented to the overlay canvas with worldPositionStays false, so it is
		// placed in the canvas's local layout.
		scoreEventObject.transform.SetParent(GameManager.instance.menuManager.inGameOverlayCanvas.transform, false);

		ScoreEventText scoreEventText = scoreEventObject.GetComponent<ScoreEventText>();
		scoreEventText.Setup( botFitnessScoreEvent, this );
	}
}
