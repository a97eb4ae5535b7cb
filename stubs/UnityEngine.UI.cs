// Stand-in for Unity's UI: the image, slider and button that the scripts hold.
using System;

namespace UnityEngine.UI;

public class Image : Component
{
    float fill = 1;
    public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
}

public class Slider : Component
{
}

public class Button : Behaviour
{
}
