using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

// The engine stand-in is static: tests run one at a time, each from a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A cleared scene with a Canvas, what the game printed, and the calls that build objects as a scene
/// would and drag them as the event system does.
/// </summary>
public abstract class Scene : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly GameObject canvas, prefabs;
    protected SoundManager sound;

    protected Scene()
    {
        Engine.Clear();
        Console.SetOut(output);
        canvas = Obj("Canvas");
        canvas.tag = "Canvas";
        canvas.AddComponent<Canvas>();
        prefabs = Obj("Prefabs", null, false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("exception:", Out);
    }

    protected string Out => output.ToString();

    protected void ClearOut() => output.GetStringBuilder().Clear();

    /// <summary>The real managers; menus not given are plain prefabs of their state.</summary>
    protected void Managers(params BaseMenu[] menus)
    {
        Add<GameManager>("GameManager").taskCompleteParticle = Obj("Particle", null, false);
        sound = Add<SoundManager>("SoundManager");
        sound.BGM = Add<AudioSource>("BGM");
        sound.oneshot = Add<AudioSource>("OneShot");
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        Add<MenuManager>("MenuManager").menuPrefabs = menus.Concat(Enum.GetValues<State>()
            .Where(s => !menus.Any(m => m.state == s)).Select(s => Menu<BaseMenu>(s))).ToArray();
    }

    protected T Menu<T>(State state) where T : BaseMenu, new()
    {
        var menu = Add<T>(state.ToString(), prefabs);
        menu.state = state;
        return menu;
    }

    /// <summary>The state of the menu on top.</summary>
    protected State Top() => canvas.transform.GetChild(canvas.transform.childCount - 1).GetComponent<BaseMenu>().state;

    protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    protected static Image Img(string name, GameObject parent = null, bool active = true) => Obj(name, parent, active).AddComponent<Image>();

    /// <summary>An object with a box collider at a position.</summary>
    protected static GameObject Spot(string name, float x, float y = 0, GameObject parent = null)
    {
        var go = Img(name, parent).gameObject;
        go.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    protected static TransitionMove Move(GameObject go, float toX, float toY)
    {
        var move = go.AddComponent<TransitionMove>();
        move.to = new Vector2(toX, toY);
        move.runOnStart = move.oneTime = false;
        return move;
    }

    /// <summary>Set up on the object turned off, as a scene is loaded, so that it does not run on enable.</summary>
    protected static TransitionScale Scale(GameObject go, float to)
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        var scale = go.AddComponent<TransitionScale>();
        scale.to = new Vector3(to, to, 1);
        scale.runOnStart = scale.runOnEnable = scale.oneTime = false;
        go.SetActive(active);
        return scale;
    }

    /// <summary>Drags the item onto the target and lets go.</summary>
    protected static void DragTo(GameObject item, GameObject target)
    {
        Engine.BeginDrag(item);
        Engine.Drag(item, target.transform.position);
        Engine.EndDrag(item);
    }

    /// <summary>Keeps dragging the item over the target for some seconds.</summary>
    protected static void Rub(GameObject item, GameObject target, float seconds)
    {
        for (int i = 0; i < seconds / Engine.step; i++) Engine.Drag(item, target.transform.position);
    }

    protected static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
}
