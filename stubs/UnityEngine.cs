// Stand-in del motor Unity (UnityEngine): solo lo que llaman src/ y el arranque. No dibuja nada:
// escribe una línea por cada Instantiate, Destroy, SetActive y AudioSource.Play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class MissingReferenceException : Exception { }
public enum ForceMode2D { Impulse }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : new Vector2();
    public void Normalize() => this = normalized;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        Vector2 d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
    }
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

// Solo el giro sobre z, en radianes.
public struct Quaternion
{
    internal float z;
    public static Quaternion identity => new Quaternion();
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
    /// <summary>
    /// Always seeded with 1, so every run gets the same enemy positions; Unity seeds its generator
    /// differently on each run.
    /// </summary>
    static readonly System.Random semilla = new(1);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)semilla.NextDouble() * (maxInclusive - minInclusive);
}

public static class Time
{
    public static float timeScale = 1, time;
    /// <summary>
    /// A fixed 0.02 s per frame, scaled by timeScale; in Unity deltaTime is the measured frame
    /// time.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

// La entrada la pone el arranque antes de cada cuadro.
public static class Input
{
    public static Dictionary<string, float> ejes = new();
    public static bool botonAbajo;
    public static Vector3 mousePosition;
    /// <summary>
    /// An axis name that was never set gives 0 here; Unity throws ArgumentException for an axis
    /// that is not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => ejes.GetValueOrDefault(axisName);
    public static bool GetMouseButtonDown(int button) => button == 0 && botonAbajo;
}

#pragma warning disable CS0660, CS0661
public class Object
{
    public string name;
    internal virtual bool muerto => false;
    // Un objeto destruido es igual a null, como en Unity.
    static bool Nulo(Object o) => ReferenceEquals(o, null) || o.muerto;
    public static bool operator ==(Object a, Object b) => Nulo(a) || Nulo(b) ? Nulo(a) && Nulo(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Motor.Clonar(original, position, rotation);
    /// <summary>
    /// Casts to GameObject, so destroying a component throws InvalidCastException here; Unity
    /// destroys just that component.
    /// </summary>
    public static void Destroy(Object obj) => Motor.Destruir((GameObject)obj);
    public static T FindObjectOfType<T>() => Motor.Vivos().SelectMany(o => o.componentes).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf { get; internal set; } = true;
    internal bool destruido;
    internal List<Component> componentes = new();
    internal override bool muerto => destruido;
    public Transform transform => GetComponent<Transform>();
    public GameObject gameObject => destruido ? throw new MissingReferenceException() : this;
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        foreach (var t in components.Prepend(typeof(Transform))) AddComponent(t);
    }
    /// <summary>
    /// Does not send Awake, unlike Unity, which calls Awake at once on an active object; here Awake
    /// comes only from Motor.Cargar or Motor.Clonar.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType);
        c.gameObject = this;
        componentes.Add(c);
        return c;
    }
    public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
    public void SetActive(bool value)
    {
        activeSelf = value;
        Console.WriteLine($"SetActive {name} {value}");
    }
    public static GameObject FindGameObjectWithTag(string tag) => Motor.Vivos().FirstOrDefault(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool iniciado;
    internal override bool muerto => gameObject.destruido;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Clonar(GameObject go)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = go;
        return c;
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Motor.Seguir(this, routine);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 up
    {
        get => new Vector3(-MathF.Sin(rotation.z), MathF.Cos(rotation.z), 0);
        set => rotation.z = MathF.Atan2(-value.x, value.y);
    }
    public Vector3 right
    {
        get => new Vector3(MathF.Cos(rotation.z), MathF.Sin(rotation.z), 0);
        set => rotation.z = MathF.Atan2(value.y, value.x);
    }
}

/// <summary>
/// No gravity, drag or collision response: the body only moves by its velocity in Motor.Fisica.
/// Unity's Rigidbody2D falls under a default gravityScale of 1.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float rotation, mass = 1;
    public Vector2 position => transform.position;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
}

public class CircleCollider2D : Component { public float radius = 0.5f; }
public class Collision2D { public GameObject gameObject; }
public class SpriteRenderer : Component { public bool flipX; }
public class AudioClip : Object { }

public class Animator : Component
{
    readonly Dictionary<string, bool> parametros = new();
    public void SetBool(string name, bool value) => parametros[name] = value;
    public bool GetBool(string name) => parametros.GetValueOrDefault(name);
}

public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => Console.WriteLine("Play " + clip.name);
}

public class Camera : Component
{
    /// <summary>
    /// Takes the first Camera on any active object; Unity's Camera.main looks for the camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
    // Una unidad de pantalla es una del mundo, desde la posición de la cámara.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
}

public class WaitForSeconds
{
    internal float segundos;
    public WaitForSeconds(float seconds) { segundos = seconds; }
}

// El bucle del motor: la escena, los mensajes por nombre, la física 2D y las corutinas.
public static class Motor
{
    public static List<GameObject> objetos = new();
    static readonly List<GameObject> porDestruir = new();
    static readonly List<(MonoBehaviour dueño, IEnumerator rutina, float hasta)> corutinas = new();
    static HashSet<(Component, Component)> contactos = new();

    public static IEnumerable<GameObject> Vivos() => objetos.Where(o => o.activeSelf && !o.destruido);

    // Carga una escena: la anterior se destruye y todos reciben Awake antes de cualquier Start.
    public static void Cargar(params GameObject[] escena)
    {
        objetos.ForEach(o => o.destruido = true);
        objetos = escena.ToList();
        porDestruir.Clear();
        corutinas.Clear();
        contactos.Clear();
        Enviar(objetos, "Awake");
    }

    // Un cuadro: Start, FixedUpdate y física si corre el tiempo, Update, corutinas y al final sale lo destruido.
    public static void Cuadro()
    {
        foreach (var c in Scripts(Vivos()).Where(c => !c.iniciado))
        {
            c.iniciado = true;
            Llamar(c, "Start");
        }
        if (Time.timeScale > 0)
        {
            Enviar(Vivos(), "FixedUpdate");
            Fisica();
        }
        Enviar(Vivos(), "Update");
        Time.time += Time.deltaTime;
        foreach (var r in corutinas.ToList())
            if (r.dueño.gameObject.destruido || Time.time >= r.hasta)
            {
                corutinas.Remove(r);
                if (!r.dueño.gameObject.destruido) Seguir(r.dueño, r.rutina);
            }
        foreach (var o in porDestruir)
        {
            o.destruido = true;
            objetos.Remove(o);
        }
        porDestruir.Clear();
    }

    internal static GameObject Clonar(GameObject original, Vector3 position, Quaternion rotation)
    {
        var go = new GameObject(original.name + "(Clone)") { tag = original.tag };
        go.componentes.AddRange(original.componentes.Skip(1).Select(c => c.Clonar(go)));
        go.transform.position = position;
        go.transform.rotation = rotation;
        objetos.Add(go);
        Console.WriteLine($"Instantiate {go.name} {(Vector2)position}");
        Enviar(new[] { go }, "Awake");
        return go;
    }

    internal static void Destruir(GameObject go)
    {
        if (porDestruir.Contains(go)) return;
        porDestruir.Add(go);
        Console.WriteLine("Destroy " + go.name);
    }

    internal static void Seguir(MonoBehaviour dueño, IEnumerator rutina)
    {
        if (rutina.MoveNext()) corutinas.Add((dueño, rutina, Time.time + ((rutina.Current as WaitForSeconds)?.segundos ?? 0)));
    }

    // Los cuerpos avanzan por su velocidad; dos círculos que empiezan a tocarse reciben OnCollisionEnter2D.
    static void Fisica()
    {
        foreach (var rb in Vivos().SelectMany(o => o.componentes).OfType<Rigidbody2D>())
            rb.transform.position = rb.position + rb.velocity * Time.deltaTime;
        var cs = Vivos().SelectMany(o => o.componentes).OfType<CircleCollider2D>().ToList();
        var ahora = new HashSet<(Component, Component)>();
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                Vector2 d = cs[i].transform.position - cs[j].transform.position;
                if (d.magnitude < cs[i].radius + cs[j].radius) ahora.Add((cs[i], cs[j]));
            }
        foreach (var (a, b) in ahora.Except(contactos))
        {
            Enviar(new[] { a.gameObject }, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            Enviar(new[] { b.gameObject }, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }
        contactos = ahora;
    }

    static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objetos) => objetos.SelectMany(o => o.componentes).OfType<MonoBehaviour>().ToList();

    static void Enviar(IEnumerable<GameObject> objetos, string mensaje, params object[] argumentos)
    {
        foreach (var c in Scripts(objetos)) Llamar(c, mensaje, argumentos);
    }

    // Un mensaje por nombre, privado incluido; una excepción se escribe en una línea y el cuadro sigue.
    static void Llamar(MonoBehaviour c, string mensaje, params object[] argumentos)
    {
        if (!c.gameObject.activeSelf || c.gameObject.destruido) return;
        try { c.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, argumentos); }
        catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
    }
}
