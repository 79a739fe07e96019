/*
 * Names main-window states by whether devices are connected or connecting.
 */
namespace ZalraDor.Presenters
{
    public enum MainWndwStates
    {
        NoOneConnected = 0,
        ConnectingDevice = 1,
        AtLeastOneConnected = 2,
    }
}
