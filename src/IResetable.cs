/// <summary>
/// A part of the game that can be put back to its starting state.
/// </summary>
public interface IResetable
{
    void ResetThis();
    void StandartStats();
}
