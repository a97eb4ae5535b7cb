// Stand-in for Easy Touch Controls' ETCInput, the on-screen joystick: each axis holds the value
// that the host set for it, 0 for one never set.
using System.Collections.Generic;

public static class ETCInput
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}
