/*
 * Outcome values for a guessing round and the arena's running state.
 */
namespace RedArena {
public enum GuessingResult {
    Draw,
    Win,
    Loss,
}

public enum RunningState {
    Idle,
    Initialized,
}
}
