// Arranque: hace la parte del motor. Arma en código la escena como la tiene el editor y corre
// cuadros con la entrada que lee de la consola, una orden por línea.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Inicio
{
    static GameObject canvasGameOver, canvasGanaste;

    public static void Main()
    {
        CrearEscena();
        for (string linea; (linea = Console.ReadLine()) != null;) Console.WriteLine(Orden(linea));
    }

    // La escena como la tiene el editor; los prefabs de bala y enemigo no están en ella.
    public static void CrearEscena()
    {
        SceneManager.construir = CrearEscena;
        var camara = new GameObject("Main Camera", typeof(Camera));
        camara.transform.position = new Vector3(0, 0, -10);
        var balaPrefab = new GameObject("Bala", typeof(bala), typeof(Rigidbody2D), typeof(CircleCollider2D)) { tag = "Bala" };
        balaPrefab.GetComponent<CircleCollider2D>().radius = 0.1f;
        var enemigoPrefab = new GameObject("Enemigo", typeof(enemigo), typeof(SpriteRenderer), typeof(CircleCollider2D)) { tag = "Enemy" };
        var armaObjeto = new GameObject("Arma", typeof(arma));
        Poner(armaObjeto.GetComponent<arma>(), "balaPrefab", balaPrefab, "balaSpawn", armaObjeto.transform);
        var corazones = new[] { new GameObject("Corazon1"), new GameObject("Corazon2"), new GameObject("Corazon3") };
        var jugadorObjeto = new GameObject("Jugador", typeof(jugador), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource), typeof(CircleCollider2D)) { tag = "Player" };
        Poner(jugadorObjeto.GetComponent<jugador>(), "rb", jugadorObjeto.GetComponent<Rigidbody2D>(), "arma", armaObjeto.GetComponent<arma>(),
            "weapon", armaObjeto.transform, "hearts", corazones, "vidas", 3, "src", jugadorObjeto.GetComponent<AudioSource>(), "sfx1", Clip("disparo"), "sfx2", Clip("dolor"));
        // El generador lejos del jugador.
        var generador = new GameObject("GeneradorEnemigos", typeof(generadorEnemigos));
        generador.transform.position = new Vector3(10, 0, 0);
        Poner(generador.GetComponent<generadorEnemigos>(), "enemigoPrefab", enemigoPrefab);
        var texto = new GameObject("Puntuacion", typeof(TextMeshProUGUI), typeof(puntuacion), typeof(AudioSource));
        Poner(texto.GetComponent<puntuacion>(), "_puntuacionActual", texto.GetComponent<TextMeshProUGUI>(), "src", texto.GetComponent<AudioSource>(), "sfx1", Clip("punto"));
        canvasGameOver = new GameObject("GameOverCanvas") { activeSelf = false };
        canvasGanaste = new GameObject("GanasteCanvas") { activeSelf = false };
        var gm = new GameObject("GameMananger", typeof(GameMananger), typeof(AudioSource));
        Poner(gm.GetComponent<GameMananger>(), "_gameoverCanvas", canvasGameOver, "_ganasteCanvas", canvasGanaste,
            "src", gm.GetComponent<AudioSource>(), "sfx1", Clip("gameover"), "sfx2", Clip("ganaste"));
        Motor.Cargar(new[] { camara, armaObjeto, jugadorObjeto, generador, texto, canvasGameOver, canvasGanaste, gm }.Concat(corazones).ToArray());
    }

    // "N H V X Y [click]": N cuadros con los ejes H y V y el mouse en el punto X Y del mundo;
    // "restart": el botón de los canvas. Devuelve la línea del estado.
    public static string Orden(string linea)
    {
        var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var v = new float[4];
        if (linea.Trim() == "restart")
        {
            if (!canvasGameOver.activeSelf && !canvasGanaste.activeSelf) return "restart: el botón solo está en el canvas de game over o de ganaste";
            GameMananger.instance.RestartGame();
        }
        else if ((p.Length == 5 || p.Length == 6 && p[5] == "click") && int.TryParse(p[0], out int n)
            && Enumerable.Range(0, 4).All(i => float.TryParse(p[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])))
        {
            Input.ejes["Horizontal"] = v[0];
            Input.ejes["Vertical"] = v[1];
            Input.mousePosition = new Vector3(v[2], v[3], 0) - Camera.main.transform.position;
            for (int i = 0; i < n; i++)
            {
                Input.botonAbajo = i == 0 && p.Length == 6;
                Motor.Cuadro();
            }
        }
        else return "no se entiende: " + linea;
        return Motor.Vivos().Aggregate(string.Format(CultureInfo.InvariantCulture, "t={0:F2}", Time.time), (estado, o) =>
            estado + $" | {o.name} {(Vector2)o.transform.position}" + (o.GetComponent<SpriteRenderer>() is SpriteRenderer s ? $" flipX={s.flipX}" : ""));
    }

    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    // Pone los campos como el serializador de Unity, privados con [SerializeField] incluidos.
    static void Poner(object componente, params object[] campos)
    {
        for (int i = 0; i < campos.Length; i += 2)
            componente.GetType().GetField((string)campos[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(componente, campos[i + 1]);
    }
}
