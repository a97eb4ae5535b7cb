/// <summary>
/// The robot's animation state, held in CharacterScript.currentState; a robot starts in Idle.
/// </summary>
public enum Megatron2AnimationStates
{
    Idle,
    Kick
}
