/*
 * Quest lifecycle states, and per-user states combining that lifecycle with join and reward
 * status.
 */
namespace RedLottery {
public enum QuestState {
    NotStarted = 0,
    Running = 1,
    Finished = 2,
}

public enum UserQuestState {
    NotStarted = 0,
    RunningCannotJoin = 1,
    RunningCanJoin = 2,
    RunningJoined = 3,
    FinishedJoinedNotReward = 4,
    FinishedNotJoined = 5,
}
}
