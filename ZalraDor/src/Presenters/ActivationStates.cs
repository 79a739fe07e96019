/*
 * Names the stages of activation, from None through success or failure.
 */
namespace ZalraDor.Presenters
{
    public enum ActivationStates
    {
        None = 0,
        Activation = 1,
        Activated = 2,
        ActivationFailed = 3,
    }
}
