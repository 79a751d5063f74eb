/*
 * Runs the game's flow as a state machine. Awake shuffles five rooms into fixed slots, subscribes
 * to their solved events and to the start button, and maps each GameState to an update method that
 * Update calls every frame. Play moves from the tutorial through a short door transition into a
 * 20-second timed game. It ends in victory when every room reports solved, or in a white-screen
 * fade that reloads the scene. The transition, game and loss states share the timer field, and
 * each resets it before handing over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [Header("Control references")]
    public GameObject player;
    public GameObject doors;
    public Text monitor;
    public GameObject titlePanel;
    public Image whitescreen;

    public MeshRenderer schwarzTV;
    public Material schwartz;

    private static readonly int[] indexes = { 0, 1, 2, 3, 4 };
    private static readonly Vector3[] positions = { new Vector3(-4,0,0),
                                                new Vector3(-4,4,0),
                                                new Vector3(0,4,0),
                                                new Vector3(4,4,0),
                                                new Vector3(4,0,0) };

    [SerializeField]
    private List<Transform> rooms;

    private List<Transform> shuffledRooms;

    private List<Room> roomsReferences;

    private GameState currentState;

    private delegate void StateUpdate();

    private GameState savedState;

    // I can use a switch to do that but It's easier and cooler to use a dictonary
    private Dictionary<GameState, StateUpdate> updateFor;

    private float timer;

    private SoundManager soundM;

    private void Awake()
    {
        // When the game restarts all the changes made to runtime and object are resetted
        // So we can reformat the order of the rooms
        Transform[] shuffled = new Transform[5];
        for (int i = 0; i < shuffled.Length; i++)
        {
            // Picks without replacement by removing each pick from the serialized list, so the
            // list needs at least five rooms. Each pick goes to the matching slot; for example,
            // the third pick lands at (0,4,0).
            shuffled[i] = rooms[UnityEngine.Random.Range(0, rooms.Count)];
            rooms.Remove(shuffled[i]);
            shuffled[i].localPosition = positions[i];
        }
        shuffledRooms = shuffled.ToList();
        
        // Save the references because we're going to use them very often (check for victory)
        roomsReferences = new List<Room>();
        foreach (Transform x in shuffledRooms)
        {
            roomsReferences.Add(x.GetComponent<Room>());
            // Each room's solved event calls CheckVictory, so victory is tested only when a room
            // is solved, not every frame.
            x.GetComponent<Room>().RoomSolvedEvent.AddListener(CheckVictory);
        }


        // Fill up the state machine
        updateFor = new Dictionary<GameState, StateUpdate>();
        updateFor.Add(GameState.None, NullUpdate);
        updateFor.Add(GameState.Tutorial, TutorialUpdate);
        updateFor.Add(GameState.StartTransition, StartTransitionUpdate);
        updateFor.Add(GameState.Game, GameUpdate);
        updateFor.Add(GameState.Paused, PausedUpdate);
        updateFor.Add(GameState.LostTransition, LostTransitionUpdate);
        updateFor.Add(GameState.Lost, LostUpdate);
        updateFor.Add(GameState.Victory, VictoryUpdate);

        // Doing that just to make it clear im starting the tutorial
        monitor.text = "Do Not Push";
        currentState = GameState.Tutorial;

        // StartGame acts only in the Tutorial state, so the static event and Fire1 can both reach
        // it without starting the game twice.
        StartButton.StartGameEvent += StartGame;
    }

    private void OnDestroy()
    {
        // The event is static and outlives this scene
        StartButton.StartGameEvent -= StartGame;
    }

    private void Start()
    {
        soundM = SoundManager.instance;

        soundM.Play("Amb_WhiteNoise");
        soundM.Play("Music_Elevator");
    }

    private void Update()
    {
        // Throws if currentState has no entry in the dictionary, so a new state needs a handler
        // added in Awake.
        updateFor[currentState].Invoke();
    }

    public void CheckVictory()
    {
        // Once the timer has run out, later solves are ignored; otherwise all five rooms must
        // report IsSolved.
        if (currentState != GameState.LostTransition && currentState != GameState.Lost && roomsReferences.TrueForAll((x) => x.IsSolved))
        {
            player.GetComponent<PlayerMovement>().animator.SetTrigger("YouWin");

            currentState = GameState.Victory;
        }
    }


    //////////////
    // Updating //
    //////////////
    private void NullUpdate()
    {

    }

    private void TutorialUpdate()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // With timeScale at zero, deltaTime is zero and the timers freeze, while Update still
            // runs and can read P to unpause.
            Time.timeScale = 0;
            savedState = currentState;
            currentState = GameState.Paused;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            StartGame();
        }
    }

    private void PausedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale = 1;
            currentState = savedState;
        }
    }

    private void StartTransitionUpdate()
    {
        if (timer > 0f)
        {
            // Slides the doors forward at 10 units per second for the 0.5 seconds set in
            // StartGame, about 5 units in all.
            doors.transform.position += Time.deltaTime * Vector3.forward * 10;
            timer -= Time.deltaTime;
        }
        else
        {
            // Breaking every room starts its red flicker, and only afterwards is the timer set to
            // the 20-second game length.
            foreach (Room x in roomsReferences)
            {
                x.BreakRoom();
            }
            timer = 20f;
            currentState = GameState.Game;
        }
    }

    private void GameUpdate()
    {
        // Truncates toward zero, so 19.7 seconds shows as 19.
        monitor.text = ((int)timer).ToString();

        if (Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale = 0;
            savedState = currentState;
            currentState = GameState.Paused;
        }

        if (timer > 0f)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            // Reuses timer as the 2-second length of the white fade.
            timer = 2f; 
            whitescreen.gameObject.SetActive(true);
            currentState = GameState.LostTransition;
        }
    }

    private void LostTransitionUpdate()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            
            // Alpha follows 2 - timer, clamped by Lerp to 1. At timer 1.5 the alpha is 0.5, and
            // the screen is opaque after the first second of the fade.
            whitescreen.color = Color.Lerp(new Color(1,1,1,0), new Color(1,1,1,1), 2 - timer);

            soundM.Stop("Amb_Whistles");
            soundM.Stop("Amb_BrokenMachine");

            soundM.PlaySafe("Sfx_Singularity");
        }
        else
        {
            currentState = GameState.Lost;
        }
    }

    private void LostUpdate()
    {
        soundM.Stop("Sfx_Singularity");
        // Reloading the scene runs Awake again, which reshuffles the rooms and returns to the
        // tutorial.
        SceneManager.LoadScene("_MainScene");
        soundM.PlaySafe("Sfx_Restart");
    }

    private void VictoryUpdate()
    {
        monitor.text = "Time Restored";
    }


    //////////////
    //   Utils  //
    //////////////
    // Fire1 in the tutorial and the StartButton both start the game, only from the tutorial
    private void StartGame()
    {
        if (currentState == GameState.Tutorial)
        {
            soundM.Play("Sfx_Button");
            // DelayedSounds runs 0.5 seconds later, matching the 0.5-second door transition set
            // just below.
            Invoke("DelayedSounds", 0.5f);
            timer = 0.5f;
            titlePanel.SetActive(false);
            currentState = GameState.StartTransition;
            schwarzTV.material = schwartz;
        }
    }

    private void DelayedSounds()
    {
        soundM.Stop("Amb_WhiteNoise");
        soundM.Stop("Music_Elevator");
        soundM.Play("GameMusic");
        soundM.Play("Amb_Whistles");
        soundM.Play("Amb_BrokenMachine");
    }



}
