// Stand-in for the game's UI library: the controls of the view ui/layout in groups that are shown or hidden, and the clicks the host hands in.
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIEvent
    {
        public string eventId;
        public object param;
    }
}

public class UIControl
{
    public bool enabled = true;
    public bool visible = true;
}

public class UILabel : UIControl
{
    public string Value = string.Empty;
    public string font;
    public Color fontColor;
    public TextAnchor alignment;
    public Animation animation = new Animation();
}

public class UIImage : UIControl
{
    public Texture2D Value;
    public Animation animation = new Animation();
}

public class UIButton : UIControl
{
    public Texture2D normalState;
    public Texture2D hitState;
    public Texture2D Display;
}

/// <summary>
/// Reads the view, one control a line: "group/name type" with type button, label or image. All groups
/// are hidden at first.
/// </summary>
public class UIManager
{
    private static UIManager s_instance;

    public Dictionary<string, UIControl> controls = new Dictionary<string, UIControl>();
    private readonly List<string> m_groups = new List<string>();
    private readonly HashSet<string> m_shown = new HashSet<string>();
    private UI.UIEvent m_event;
    private int m_eventFrame = -1;

    public static UIManager GetInstance()
    {
        if (s_instance == null)
            s_instance = new UIManager();
        return s_instance;
    }

    private UIManager()
    {
        TextAsset view = (TextAsset)Resources.Load("ui/layout");
        foreach (string line in view.text.Split('\n'))
        {
            string[] fields = line.Trim().Split(' ');
            if (fields.Length != 2)
                continue;
            controls[fields[0]] = fields[1] == "button" ? new UIButton() : fields[1] == "label" ? (UIControl)new UILabel() : new UIImage();
            string group = fields[0].Split('/')[0];
            if (!m_groups.Contains(group))
                m_groups.Add(group);
        }
    }

    public void enableGroup(string p_group, bool p_enable)
    {
        if (p_enable)
            m_shown.Add(p_group);
        else
            m_shown.Remove(p_group);
    }

    public void enableAllGroups(bool p_enable)
    {
        m_shown.Clear();
        if (p_enable)
            m_shown.UnionWith(m_groups);
    }

    public bool IsShown(string p_group)
    {
        return m_shown.Contains(p_group);
    }

    /// <summary>The click handed in for this frame, the same event on each call, else null.</summary>
    public UI.UIEvent getEvent()
    {
        return m_eventFrame == Time.frameCount ? m_event : null;
    }

    /// <summary>
    /// The host's click on "group/name" for the next frame; taken only for a visible, enabled control
    /// of a shown group.
    /// </summary>
    public bool Click(string p_path)
    {
        UIControl control;
        if (!controls.TryGetValue(p_path, out control) || !control.enabled || !control.visible || !IsShown(p_path.Split('/')[0]))
            return false;
        m_event = new UI.UIEvent { eventId = "click", param = new object[] { p_path.Split('/')[1] } };
        m_eventFrame = Time.frameCount + 1;
        return true;
    }
}
