// Stand-in for Easy Touch Controls' ETCInput: the virtual joystick axes, set by the host's `axis` command.
using System.Collections.Generic;

public static class ETCInput
{
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        float value;
        return axes.TryGetValue(axisName, out value) ? value : 0f;
    }

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }
}
