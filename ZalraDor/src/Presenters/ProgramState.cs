/*
 * Names whether the program is idle (NoAction, the default) or processing.
 */
namespace ZalraDor.Presenters
{
    public enum ProgramState
    {
        NoAction = 0,
        Processing = 1,
    }
}
