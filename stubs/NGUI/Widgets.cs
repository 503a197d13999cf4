// Stand-in for NGUI (outside code, not in this repository): widgets anchored to the screen and
// labels, with only the members the game calls.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    /// <summary>
    /// An edge's place: the share of the screen's height from its bottom, plus pixels.
    /// </summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    /// <summary>
    /// The edges as UpdateAnchors last placed them, in pixels from the screen's bottom.
    /// </summary>
    public float top, bottom;

    public void UpdateAnchors()
    {
        top = topAnchor.relative * Screen.height + topAnchor.absolute;
        bottom = bottomAnchor.relative * Screen.height + bottomAnchor.absolute;
    }

    void Start()
    {
        UpdateAnchors();
    }

    void Update()
    {
        if (updateAnchors == AnchorUpdate.OnUpdate)
        {
            UpdateAnchors();
        }
    }
}

public class UIWidget : UIRect
{
    public float alpha = 1;
    public Color color = Color.white;
}

public class UI2DSprite : UIWidget { }

public class UILabel : UIWidget
{
    public string text = "";
}
