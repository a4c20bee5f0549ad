/*
 * Acts as the single, persistent coordinator for the sandbox. Awake collects the sibling manager
 * components and creates the plain managers. Start waits one second, shows the main menu, then
 * loads or creates the local save file. SetTrainingRoom must run before EditTrainingRoom or
 * RunTrainingRoom, because both build the scene from the loaded room data. While in run mode,
 * Update advances time and ticks the fitness and bot managers each frame; spawning, snapshot
 * saving and restoring, and teardown all go through the shared entities dictionary and the bot and
 * species maps.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GameManager : MonoBehaviour {
    public GameConfigData gameConfigData;
    public ChaosTrainerData chaosTrainerData;

    public static GameManager instance = null;

    public Canvas menuCanvas;
    public BotManager botManager;

    public float gameTimeSeconds = 0.0f;
    public float secondsSinceLastTick = 0.0f;
    public int tickCount = 0;

    public TrainingRoomData trainingRoomData;

    /// <summary>
    /// Modes are plain strings, so Update's switch compares them by value, and any other string
    /// falls through with no per-frame work.
    /// </summary>
    public static class GameMode {
        public const String PAUSED = "PAUSED";
        public const String TRAINING_ROOM_LEVEL_BUILDER = "TRAINING_ROOM_LEVEL_BUILDER";
        public const String TRAINING_ROOM_SIMULATION_RUN = "TRAINING_ROOM_SIMULATION_RUN";
    }

    public String gameMode = GameMode.PAUSED;

    public float levelStartDelay = 2f;
    public float turnDelay = .1f;

    public PrefabManager prefabManager;
    public BoardManager boardManager;
    public CameraManager cameraManager;

    public FitnessManager fitnessManager;
    public DebugManager debugManager;
    public SpeciesManager speciesManager;
    public MenuManager menuManager;

    public IDictionary<String, EntityObject> entities = new Dictionary<String, EntityObject>();

    public CTSerializerHelper serializerHelper = new CTSerializerHelper();

    void Awake()
    {
        // Ticks run once per rendered frame, so this cap also limits the simulation to about 30
        // ticks per second.
        Application.targetFrameRate = 30;

        // Singleton: the first instance becomes the static instance, and a later copy destroys its
        // own GameObject.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        boardManager = GetComponent<BoardManager>();
        Debug.Log("Board Manager Setup!");

        prefabManager = GetComponent<PrefabManager>();
        // Init runs here, before Start, so the prefabs are ready before any scene setup or spawn
        // can use them.
        prefabManager.Init();

        botManager = GetComponent<BotManager>();

        menuManager = GetComponent<MenuManager>();

        fitnessManager = new FitnessManager();
        debugManager = new DebugManager();

        speciesManager = new SpeciesManager();
    }

    public void Pause() {
        gameMode = GameMode.PAUSED;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        instance.menuManager.ShowMainMenu();
        InitGame();
    }

    void InitGame() {
        // Resolves to persistentDataPath/save_data/chaos_trainer.json.
        String saveDataDir = Application.persistentDataPath + "/save_data";
        String fileLoc = saveDataDir + "/chaos_trainer.json";
        menuManager.debugPanel.Log("File Path: " + fileLoc);

        chaosTrainerData = ChaosTrainerData.LoadFromLocal(fileLoc);
        // A null result from the load means no usable save, so the directory is created and a
        // fresh default file is written before use.
        if (chaosTrainerData == null) {
            System.IO.Directory.CreateDirectory(saveDataDir);
            
            chaosTrainerData = new ChaosTrainerData();
            chaosTrainerData.saveFileLoc = fileLoc;

            chaosTrainerData.Save();
            Debug.Log("Creating New chaos_trainer.json");
        }
        // gameConfigData always comes from chaosTrainerData, whether it was just loaded or just
        // created.
        gameConfigData = chaosTrainerData.gameConfigData;
    }

    public void SetTrainingRoom(ChaosTrainerData.TrainingRoomBasicData trainingRoomBasicData) {
        // Besides loading the room, this pushes the room's brain config into a static field and
        // its fitness config into a fresh fitness manager, so later spawns and scoring use this
        // room's settings and its counts and high score start from nothing.
        trainingRoomData = TrainingRoomData.LoadFromLocal(trainingRoomBasicData.fileLoc);

        CTBrainMaker.STATIC_brainMakerConfigData = trainingRoomData.brainMakerConfigData;
        GameManager.instance.fitnessManager = new FitnessManager();
        GameManager.instance.speciesManager.globalHighScore = 0;
        GameManager.instance.fitnessManager.fitnessManagerConfigData = trainingRoomData.fitnessManagerConfigData;
    }

    public void EditTrainingRoom() {
        gameMode = GameMode.TRAINING_ROOM_LEVEL_BUILDER;
        boardManager.SetupScene(trainingRoomData);

        instance.menuManager.ShowTrainingRoomEditUI();
    }

    public void RunTrainingRoom() {
        gameMode = GameMode.TRAINING_ROOM_SIMULATION_RUN;
        boardManager.SetupScene(trainingRoomData);
        
        instance.menuManager.ShowRunUI();
        instance.cameraManager.paningEnabled = true;
    }


    void Update() {
        switch (instance.gameMode) {
            case GameMode.TRAINING_ROOM_LEVEL_BUILDER :
                
                break;
            // Only run mode accumulates game time and ticks; builder and paused modes do nothing
            // per frame.
            case GameMode.TRAINING_ROOM_SIMULATION_RUN:
                gameTimeSeconds += Time.deltaTime;
                Tick();
                break;
            case GameMode.PAUSED:

                break;
        }
    }

    // Note - Food objects were getting overlapped with each other, hack to rename them so they don't conflict
    public void AddEntityToList(EntityObject entity) {
        // Appends the current count, so a second "Food" added when four entries exist becomes
        // "Food_4". Dictionary.Add throws if the resulting key is already present.
        entity.id = entity.id + "_" + entities.Count;

        entities.Add(entity.id, entity);
    }

    public void GameOver()
    {
        //Disable this GameManager.
        enabled = false;
    }

    void Tick() {
        // The order matters: debug lines are cleared first, then fitness is scored, then the bots
        // act.
        debugManager.ClearDebugLines();
        fitnessManager.Tick();
        botManager.Tick();
    }

    public BotController SpawnBot(BotController parentBotController) {
        return SpawnBot(parentBotController, true);
    }

    public BotController SpawnBot(BotController parentBotController, bool spawnAsParent) {
        // With a parent, a new bot is made from it. Without one, a bot with no attached entity is
        // reused, which is the last such bot the loop visits. A new bot is made only if none is
        // free.
        BotController botController = null;
        if (parentBotController != null) {
            botController = botManager.InitNewBot(parentBotController, spawnAsParent);
        } else {
            foreach (BotController bot in botManager.bots.Values) {
                if (!bot.HasAttachedEntity()) {
                    botController = bot;
                }
            }

            if (botController == null) {
                botController = botManager.InitNewBot(null);
            }
        }

        // A reused bot may still hold an old body, which is destroyed before the new one is
        // created.
        if (botController.entity != null) {
            Destroy(botController.entity);
            botController.entity = null;
        }

        // Spawn Player
        int spawnTileIndex = 0;
        float rot = 90;
        // By default, bots spawn on the first spawn tile facing 90 degrees, so spawnTiles must be
        // non-empty. The int overload of Random.Range excludes its upper bound, giving a tile
        // index from 0 to Count-1 and a whole-degree rotation from 0 to 359.
        if (fitnessManager.fitnessManagerConfigData.randomizeSpawnPosition) {
            spawnTileIndex = UnityEngine.Random.Range(0, boardManager.spawnTiles.Count);
            rot = UnityEngine.Random.Range(0, 360);
        }

        SpawnTile spawnTile = boardManager.spawnTiles[spawnTileIndex];
        GameObject playerGameObject = boardManager.AddEntity("Bot", spawnTile.gameObject.transform.position, Quaternion.Euler(0f, 0f, rot));
        playerGameObject.name = botController.id;

        // The cast throws if the prefab's EntityObject component is not a Player.
        Player botPlayer = (Player)playerGameObject.GetComponent<EntityObject>();

        // Attach Bot Brain to Entity
        botPlayer.id = playerGameObject.name;
        botController.Attach(botPlayer);

        // The id gains a count suffix here, so botPlayer.id becomes, for example, "bot3_7", while
        // the GameObject name stays the bot controller's id.
        AddEntityToList(botPlayer);

        BoxCollider2D botCollider = botPlayer.GetComponent<BoxCollider2D>();
        // Bots never physically collide with one another. Every Player collider, including the new
        // bot's own, is set to ignore the new bot's collider.
        foreach(EntityObject entity in entities.Values) {
            if( entity != null && 
                entity.gameObject != null &&
                entity.GetType().Name == "Player") {
                    Physics2D.IgnoreCollision(botCollider ,entity.GetComponent<BoxCollider2D>());
                }
        }


        instance.menuManager.botListPanel.botListScrollView.AddGameObject(botController);

        return botController;
    }

    public TrainingRoomSaveStateData SaveStateData(String saveStateName) {
        // Snapshots are stored under the room's fileLoc, in save_states/<name>.
        String saveFileDirLoc = instance.trainingRoomData.fileLoc + "/save_states/" + saveStateName;

        TrainingRoomSaveStateData trainingRoomSaveStateData = new TrainingRoomSaveStateData();
        trainingRoomSaveStateData.fileLoc = saveFileDirLoc;

        foreach(SpeciesObject species in instance.speciesManager.species.Values) {
            SpeciesData speciesData = species.ToData();
            trainingRoomSaveStateData.species.Add(speciesData);
        }

        trainingRoomSaveStateData.Save();

        return trainingRoomSaveStateData;
    }

    public void LoadStateData(TrainingRoomSaveStateData trainingRoomSaveStateData) {
        // Restoring replaces rather than merges: the board, bots and species are all cleared
        // first, then the room's board is laid again.
        DestroyEverything();
        boardManager.SetupScene(trainingRoomData);

        foreach (SpeciesData speciesData in trainingRoomSaveStateData.species) {
            SpeciesObject species = new SpeciesObject(speciesData.id);
            // Dictionary.Add throws on a duplicate species id, so a snapshot with a repeated id
            // stops the restore partway through.
            speciesManager.species.Add(species.id, species);
            species.ParseData(speciesData);
        }
        

    }

    public void DestroyEverything() {
        // Clears the board objects, deactivates and destroys each remaining entity's object, and
        // empties the bot, entity, spawn tile and species lists and the last generation's species.
        foreach (Transform child in instance.boardManager.boardHolder.transform) {
            Destroy(child.gameObject);
        }

        foreach (EntityObject entity in entities.Values) {
            if (entity != null) {
                entity.gameObject.SetActive(false);
                Destroy(entity.gameObject);
            }
        }

        entities.Clear();
        boardManager.spawnTiles.Clear();
        botManager.bots.Clear();
        speciesManager.species.Clear();
        speciesManager.lastGenerationSpeciesFitnessSortingBlock = null;
    }
}
