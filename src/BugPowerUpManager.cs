using System.Collections.Generic;
using FENRIREL.JB.Events;
using FENRIREL.JB.Utils;

/// <summary>
/// Gathers the collected bug types; once every type is in, the super power is ready.
/// </summary>
public class BugPowerUpManager : Singleton<BugPowerUpManager>
{
    private readonly HashSet<int> collectedBugs = new HashSet<int>();

    protected override void Awake()
    {
        base.Awake();
        JBEvent.BugCollected += OnBugCollected;
    }

    private void OnDestroy()
    {
        JBEvent.BugCollected -= OnBugCollected;
    }

    /// <summary>
    /// Called after the nuke: the bugs have to be collected again.
    /// </summary>
    public void Reset()
    {
        collectedBugs.Clear();
    }

    /// <summary>
    /// Only the collect that completes the set raises the event; a type already held adds nothing.
    /// </summary>
    private void OnBugCollected(int id)
    {
        if (collectedBugs.Add(id) && collectedBugs.Count == JBConstants.BUGS_TYPE_COUNT)
        {
            JBEvent.OnSuperPowerReady(id);
        }
    }
}
