/// <summary>
/// The states of GameManager's state machine.
/// </summary>
public enum GameState
{
    None,
    Tutorial,
    StartTransition,
    Game,
    Paused,
    LostTransition,
    Lost,
    Victory
}
