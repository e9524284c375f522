/*
 * Event data holding a time and a working-set value, both fixed at construction.
 */
using System;

public class MemoryEventArgs : EventArgs
{
    public MemoryEventArgs(DateTime time, long workingSet)
    {
        Time = time;
        WorkingSet = workingSet;
    }

    public DateTime Time { get; private set; }

    public long WorkingSet { get; private set; }
}
