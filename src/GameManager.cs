using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of every stage manager. It keeps the toolbar, the up screen over the room, the text frame,
/// the items and the locations, sends taps on the room to Gimmic and ends the stage.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("共通")]
    public UIObj ui;
    [System.Serializable]
    public class UIObj
    {
        public UI_Toolbar tool;
        public UI_Fade fade;
        /// <summary>
        /// The line in the text frame.
        /// </summary>
        public UILabel text;
    }

    public UpScreenObj up_screen;
    [System.Serializable]
    public class UpScreenObj
    {
        public GameObject obj;
        public GameObject blocker;
        public GameObject allblocker;
        public string now_up = "";
        public bool isUp;
        /// <summary>
        /// The views that back returns to, the last one first.
        /// </summary>
        public List<string> history = new List<string>();
    }

    public ScreenObj screen;
    [System.Serializable]
    public class ScreenObj
    {
        public GameObject blocker;
        /// <summary>
        /// Named by their two-digit number. The stage starts at the first.
        /// </summary>
        public List<GameObject> location = new List<GameObject>();
    }

    public ItemObj item;
    [System.Serializable]
    public class ItemObj
    {
        /// <summary>
        /// One entry per carried item, with "_u" while it is the held one.
        /// </summary>
        public List<string> item_state = new List<string>();
    }

    public ClearObj clear;
    [System.Serializable]
    public class ClearObj
    {
        /// <summary>
        /// Posts the cleared stage to the server of the settings and logs its answer.
        /// </summary>
        public IEnumerator ServerSend()
        {
            WWWForm form = new WWWForm();
            form.AddField("stage", GameEngine.stage_num);
            WWW www = new WWW(Act.ActData.GetString("server_url"), form);
            yield return www;
            Debug.Log(string.IsNullOrEmpty(www.error) ? www.text : www.error);
        }

        /// <summary>
        /// Keeps the highest cleared stage.
        /// </summary>
        public void StageSave()
        {
            if (PlayerPrefs.GetInt("clear_stage", 0) < GameEngine.stage_num)
            {
                PlayerPrefs.SetInt("clear_stage", GameEngine.stage_num);
            }
        }
    }

    protected bool commoneventnotstart;
    protected bool commongirllookup;
    protected bool commongirlevent;
    protected bool commonboyend;
    protected bool commontakeboy;

    List<TextEvent> text_events;
    TextEvent text_event;
    int text_num;
    bool text_next;

    protected virtual IEnumerator Start()
    {
        ui.tool.Init();
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        text_events = new List<TextEvent>(Resources.LoadAll<TextEvent>("Text"));
        LocationMove(screen.location[0].name);
        yield return StartCoroutine(ui.fade.FadeIn(1.0f));
    }

    /// <summary>
    /// A tap reaches Gimmic unless the all-blocker or the blocker of the layer in front is shown.
    /// </summary>
    void Update()
    {
        StageUpdate();
        GameObject blocker = up_screen.isUp ? up_screen.blocker : screen.blocker;
        if (!Input.GetMouseButtonDown(0) || up_screen.allblocker.activeSelf || blocker.activeSelf)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        Transform obj3d = Physics.Raycast(ray, out hit) ? hit.transform : null;
        Transform obj2d = Physics2D.GetRayIntersection(ray).transform;
        if (obj3d != null || obj2d != null)
        {
            Gimmic(obj3d, obj2d);
        }
    }

    protected virtual void StageUpdate()
    {
    }

    /// <summary>
    /// The girl of every stage looks up when tapped, unless a stage has taken her over.
    /// </summary>
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        if (obj2d != null && obj2d.name == "girl_col" && !commoneventnotstart)
        {
            commongirlevent = true;
            commongirllookup = true;
        }
    }

    public virtual void LocationEvent(int screen_num)
    {
        ui.tool.ChangeBtnMove(screen_num, GameEngine.stage_num);
        ui.tool.ChangeLocationLabel(GameEngine.stage_num + "-" + screen_num);
    }

    /// <summary>
    /// "left" and "right" go to the previous and next location, round the list; any other name
    /// goes to that location.
    /// </summary>
    public void LocationMove(string name)
    {
        List<GameObject> locations = screen.location;
        int now = locations.FindIndex(l => l.activeSelf);
        int next = name == "left" ? (now + locations.Count - 1) % locations.Count
            : name == "right" ? (now + 1) % locations.Count
            : locations.FindIndex(l => l.name == name);
        for (int i = 0; i < locations.Count; i++)
        {
            locations[i].SetActive(i == next);
        }
        LocationEvent(int.Parse(locations[next].name));
    }

    public void OnUpCommon(string name)
    {
        AudioController.Play("up");
        UpscreenShow(name, "upscreen", true);
    }

    /// <summary>
    /// Shows the view of that name over the room. With back, the view open before it is kept for
    /// UpscreenBack.
    /// </summary>
    public void UpscreenShow(string name, string panel, bool back)
    {
        if (back && up_screen.isUp)
        {
            up_screen.history.Add(up_screen.now_up);
        }
        up_screen.now_up = name;
        up_screen.isUp = true;
        up_screen.obj.SetActive(true);
        screen.blocker.SetActive(true);
        GameObject views = GameObject.Find(panel);
        if (views != null)
        {
            foreach (Transform view in views.transform)
            {
                view.gameObject.SetActive(view.name == name);
            }
        }
        ToolbarUpdate();
    }

    public void UpscreenBack()
    {
        List<string> history = up_screen.history;
        if (history.Count == 0)
        {
            UpscreenClose(true);
            return;
        }
        string name = history[history.Count - 1];
        history.RemoveAt(history.Count - 1);
        UpscreenShow(name, "upscreen", false);
    }

    public void UpscreenClose(bool text_close)
    {
        up_screen.isUp = false;
        up_screen.now_up = "";
        up_screen.history.Clear();
        up_screen.obj.SetActive(false);
        screen.blocker.SetActive(false);
        if (text_close)
        {
            TextClose();
        }
        ToolbarUpdate();
    }

    public void UpEventStop(bool stop)
    {
        up_screen.blocker.SetActive(stop);
    }

    /// <summary>
    /// Move buttons on the room. Over an up screen or a text, the action button: tap while the
    /// text goes on, back while there is a view to go back to, else close.
    /// </summary>
    void ToolbarUpdate()
    {
        if (!up_screen.isUp && !ui.tool.bottom.text_frame.activeSelf)
        {
            ui.tool.ChangeBtnMode("move");
            return;
        }
        ui.tool.ChangeBtnMode("action");
        ui.tool.ChangeBtnAction(TextGoesOn() ? "tap" : up_screen.history.Count > 0 ? "back" : "close");
    }

    /// <summary>
    /// Shows line num of the event. With next, the lines after it follow on tap while the shown
    /// line says its block goes on.
    /// </summary>
    public void TextShow(string event_name, int num, bool next)
    {
        text_event = text_events.Find(e => e.event_name == event_name);
        text_num = num;
        text_next = next;
        TextParameter line = text_event.parameters[num];
        ui.text.text = line.text;
        ui.text.color = line.text_color;
        ui.tool.bottom.text_frame.SetActive(true);
        ToolbarUpdate();
    }

    public void TextClose()
    {
        ui.tool.bottom.text_frame.SetActive(false);
        ToolbarUpdate();
    }

    bool TextGoesOn()
    {
        return ui.tool.bottom.text_frame.activeSelf && text_next
            && text_event.parameters[text_num].situation == SelectSituation.Next;
    }

    public virtual void TapBtnAction(string text_gimmic = "")
    {
        if (TextGoesOn())
        {
            TextShow(text_event.event_name, text_num + 1, true);
        }
        else
        {
            TextClose();
        }
    }

    /// <summary>
    /// Closes a shown text, else goes back one view. The stages then run their own steps.
    /// </summary>
    public virtual void BackBtnAction()
    {
        if (ui.tool.bottom.text_frame.activeSelf)
        {
            TextClose();
        }
        else if (up_screen.isUp)
        {
            UpscreenBack();
        }
    }

    public void ItemGet(string name, bool use, bool se)
    {
        item.item_state.Add(name);
        if (use)
        {
            ItemSelect(name);
        }
        if (se)
        {
            AudioController.Play("item_get");
        }
    }

    public void ItemUse(string name)
    {
        item.item_state.Remove(name);
        item.item_state.Remove(name + "_u");
    }

    /// <summary>
    /// The item bar: holds that item alone. Tapping the held item again shows it.
    /// </summary>
    public void ItemSelect(string name)
    {
        List<string> items = item.item_state;
        if (items.Contains(name + "_u"))
        {
            UpscreenShow(name, "upscreen", true);
            return;
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].EndsWith("_u"))
            {
                items[i] = items[i].Substring(0, items[i].Length - 2);
            }
        }
        int held = items.IndexOf(name);
        if (held >= 0)
        {
            items[held] = name + "_u";
        }
    }

    protected IEnumerator StageClear()
    {
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        StartCoroutine(clear.ServerSend());
        clear.StageSave();
        yield return StartCoroutine(SceneMove("Title"));
    }

    protected IEnumerator SceneMove(string scene)
    {
        SceneManager.LoadScene(scene);
        yield break;
    }
}
