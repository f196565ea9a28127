/*
 * Plays the game through Inicio's command lines under xUnit. The constructor sends console output
 * to a StringWriter and builds a fresh scene, so each test can count printed lines such as "Play
 * disparo" or "Instantiate Enemigo". Helpers find objects by name and run idle frames until a
 * condition holds. Matar waits for an enemy, aims at it, clicks and waits until it is gone.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Cada prueba arma la escena del arranque y juega con sus órdenes, como un jugador.
public class PruebasJuego
{
    readonly StringWriter consola = new();

    public PruebasJuego()
    {
        Console.SetOut(consola);
        Inicio.CrearEscena();
    }

    static jugador Jugador => GameObject.FindObjectOfType<jugador>();
    static GameObject Uno(string nombre) => Motor.objetos.Single(o => o.name == nombre);
    static GameObject[] Todos(string nombre) => Motor.Vivos().Where(o => o.name == nombre).ToArray();
    static string Texto => GameObject.FindObjectOfType<TextMeshProUGUI>().text;
    /// <summary>
    /// Counts the occurrences of the text in all captured output: text printed twice splits the
    /// output into three pieces, giving 2.
    /// </summary>
    int Veces(string linea) => consola.ToString().Split(linea).Length - 1;
    static void Orden(string linea) => Inicio.Orden(linea);

    static void Cerca(float x, float y, Vector2 v)
    {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
    }

    // Corre cuadros quietos hasta que se cumpla la condición; devuelve cuántos.
    static int Cuadros(Func<bool> hasta)
    {
        int n = 0;
        // Stops after 2000 frames, which is 40 s of game time at 0.02 s a frame, so a condition
        // that is never met cannot hang the test.
        for (; !hasta() && n < 2000; n++) Orden("1 0 0 0 0");
        return n;
    }

    // Espera un enemigo, le apunta y dispara: la bala que pega se va con él.
    static void Matar()
    {
        Cuadros(() => Todos("Enemigo(Clone)").Any());
        Vector2 e = Todos("Enemigo(Clone)")[0].transform.position;
        // This frame aims first, so the weapon already faces the enemy when the next command
        // clicks; the click counts only on that command's first frame.
        Orden(FormattableString.Invariant($"1 0 0 {e.x} {e.y}"));
        Orden(FormattableString.Invariant($"1 0 0 {e.x} {e.y} click"));
        Cuadros(() => !Todos("Enemigo(Clone)").Any());
        Assert.Empty(Todos("Bala(Clone)"));
    }

    [Fact]
    public void Inicio_carga_la_escena_y_corre_el_tiempo()
    {
        float antes = Time.time;
        Orden("1 0 0 0 0");
        Assert.Equal("0", Texto);
        Assert.Equal(3, Jugador.hearts.Count(h => h != null));
        Assert.False(Uno("GameOverCanvas").activeSelf || Uno("GanasteCanvas").activeSelf);
        Assert.True(Time.time > antes);
    }

    [Fact]
    public void Mover_a_5_por_segundo_voltear_y_correr()
    {
        var sprite = Jugador.GetComponent<SpriteRenderer>();
        Orden("1 -1 0 0 0");
        // The expected -5 is 50 frames × 0.02 s × 5 units/s. Of the 51 frames, the first one that
        // reads the input does not move the body yet.
        Orden("50 -1 0 0 0");
        Cerca(-5, 0, Jugador.rb.position);
        Assert.True(sprite.flipX && Jugador.GetComponent<Animator>().GetBool("running"));
        // sin eje horizontal mantiene la cara; en diagonal no va más rápido
        Orden("1 0 1 0 0");
        Assert.True(sprite.flipX);
        Orden("1 1 1 0 0");
        Orden("50 1 1 0 0");
        // (-5.1, 0.1) is where the two transition frames leave the body: one more frame of the old
        // (-5, 0) velocity and then one of (0, 5), each moving 0.1.
        Assert.Equal(5, (Jugador.rb.position - new Vector2(-5.1f, 0.1f)).magnitude, 2);
        Assert.False(sprite.flipX);
        Orden("2 0 0 0 0");
        Assert.False(Jugador.GetComponent<Animator>().GetBool("running"));
        Assert.Equal(0, Jugador.rb.rotation);
    }

    [Fact]
    public void Apuntar_pone_el_arma_a_2_hacia_el_mouse()
    {
        Orden("2 0 0 3 4");
        // The mouse at (3, 4) is 5 away, and 2 units along that direction is (1.2, 1.6). Inicio
        // subtracts the camera position and ScreenToWorldPoint adds it back, so X Y is a world
        // point.
        Cerca(1.2f, 1.6f, Jugador.weapon.position);
        Cerca(0.6f, 0.8f, Jugador.weapon.up);
        // con el mouse sobre el jugador el arma queda sobre él y nada falla
        Orden("2 0 0 0 0");
        Cerca(0, 0, Jugador.weapon.position);
        Assert.DoesNotContain("Exception", consola.ToString());
    }

    [Fact]
    public void Disparar_una_bala_por_click_hacia_donde_apunta()
    {
        Orden("1 0 0 0 -5");
        Orden("3 0 0 0 -5 click");
        var bala = Todos("Bala(Clone)").Single();
        // Speed 20 toward the mouse at (0, -5). The bullet spawns at (0, -2), 2 units out, on the
        // click frame. It then moves 0.4 in each of the two later frames: -2 - 0.8 = -2.8.
        Cerca(0, -20, bala.GetComponent<Rigidbody2D>().velocity);
        Cerca(0, -2.8f, bala.transform.position);
        Assert.Equal(1, Veces("Play disparo"));
    }

    [Fact]
    public void La_bala_se_va_a_los_2_segundos()
    {
        Orden("1 0 0 -5 0");
        // 96 frames are 1.92 s, just under the 2 s life; the 10 further frames pass it.
        Orden("96 0 0 -5 0 click");
        Assert.Single(Todos("Bala(Clone)"));
        Orden("10 0 0 -5 0");
        Assert.Empty(Todos("Bala(Clone)"));
    }

    [Fact]
    public void Aparece_un_enemigo_cada_2_segundos_en_su_caja()
    {
        // 99 to 101 frames at 0.02 s is about 2 s.
        Assert.InRange(Cuadros(() => Todos("Enemigo(Clone)").Any()), 99, 101);
        Vector2 p = Todos("Enemigo(Clone)")[0].transform.position;
        // The box lies around the generator at (10, 0).
        Assert.True(p.x >= 5 && p.x <= 15 && p.y >= -5 && p.y <= 5);
        Assert.InRange(Cuadros(() => Veces("Instantiate Enemigo") == 2), 99, 101);
    }

    [Fact]
    public void El_enemigo_persigue_a_3_por_segundo_mirando_a_la_izquierda()
    {
        Cuadros(() => Todos("Enemigo(Clone)").Any());
        var enemigo = Todos("Enemigo(Clone)")[0];
        Vector2 antes = enemigo.transform.position;
        Orden("10 0 0 0 0");
        // 10 frames × 0.02 s × 3 units/s = 0.6 units toward the player at the origin, so adding
        // 0.6 along the start direction gets back to the start.
        Cerca(antes.x, antes.y, (Vector2)enemigo.transform.position + antes.normalized * 0.6f);
        Assert.True(enemigo.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void Una_bala_que_pega_mata_al_enemigo_y_suma_un_punto()
    {
        Matar();
        Assert.Equal("1", Texto);
        Assert.Equal(1, Veces("Play punto"));
    }

    [Fact]
    public void A_los_40_puntos_se_gana_y_se_para_el_tiempo()
    {
        for (int i = 0; i < 39; i++) Matar();
        Assert.False(Uno("GanasteCanvas").activeSelf);
        Matar();
        Assert.True(Uno("GanasteCanvas").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Veces("Play ganaste"));
    }

    [Fact]
    public void Un_enemigo_que_toca_quita_una_vida_y_un_corazon()
    {
        // The player stands still at the origin until a chasing enemy touches it.
        Cuadros(() => Jugador.vidas < 3);
        Assert.Equal(2, Jugador.vidas);
        Assert.Equal(1, Veces("Destroy Enemigo(Clone)"));
        Assert.True(Jugador.hearts[2] == null && Jugador.hearts[1] != null);
        Assert.Equal(1, Veces("Play dolor"));
    }

    [Fact]
    public void Sin_vidas_game_over_y_el_tiempo_parado()
    {
        Cuadros(() => Uno("GameOverCanvas").activeSelf);
        Assert.Equal(0, Jugador.vidas);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Veces("Play gameover"));
        // nada se mueve, nada aparece y la bala no vence
        Vector2 antes = Jugador.rb.position;
        int enemigos = Veces("Instantiate Enemigo");
        // With timeScale 0, deltaTime is 0 and FixedUpdate and the physics are skipped. Time.time
        // stops, so no coroutine wait ends and the clicked bullet outlives its 2 s.
        Orden("300 1 0 5 0 click");
        Assert.Equal(antes, Jugador.rb.position);
        Assert.Equal(enemigos, Veces("Instantiate Enemigo"));
        Assert.Single(Todos("Bala(Clone)"));
        Assert.True(Jugador.hearts.All(h => h == null));
    }

    [Fact]
    public void Reiniciar_vuelve_a_cargar_la_escena()
    {
        // Restart is refused while neither canvas is active.
        Assert.StartsWith("restart:", Inicio.Orden("restart"));
        Matar();
        Cuadros(() => Uno("GameOverCanvas").activeSelf);
        var gm = GameMananger.instance;
        Orden("restart");
        Orden("1 0 0 0 0");
        Assert.Equal("0", Texto);
        Assert.Equal(3, Jugador.hearts.Count(h => h != null));
        Assert.DoesNotContain(Motor.Vivos(), o => o.name.EndsWith("(Clone)"));
        Assert.Equal(1, Time.timeScale);
        // The old manager compares equal to null because Motor.Cargar marked the previous scene
        // destroyed.
        Assert.True(gm == null && GameMananger.instance == GameObject.FindObjectOfType<GameMananger>() && puntuacion.instance == GameObject.FindObjectOfType<puntuacion>());
    }

    [Fact]
    public void Vidas_quita_los_corazones_sobre_la_vida_sin_fallar()
    {
        var corazones = new[] { new GameObject("C1"), new GameObject("C2"), new GameObject("C3") };
        var v = (vidas)new GameObject("Vidas").AddComponent(typeof(vidas));
        v.hearts = corazones;
        v.life = 3;
        Motor.Cargar(corazones.Append(v.gameObject).ToArray());
        v.TakeDamage(1);
        Motor.Cuadro();
        Motor.Cuadro();
        Assert.True(corazones[2] == null && corazones[1] != null && corazones[0] != null);
        // dos vidas de golpe quitan los dos corazones que quedan
        v.TakeDamage(2);
        Motor.Cuadro();
        Motor.Cuadro();
        Assert.True(corazones.All(c => c == null));
        Assert.DoesNotContain("Exception", consola.ToString());
    }

    [Fact]
    public void ArmaPadre_apunta_su_eje_x_al_puntero()
    {
        var a = (armaPadre)new GameObject("ArmaPadre").AddComponent(typeof(armaPadre));
        a.transform.position = new Vector3(1, 1, 0);
        a.Pointerposition = new Vector2(1, 3);
        Motor.Cargar(a.gameObject);
        Motor.Cuadro();
        // The pointer is straight above the object, so its x axis turns to (0, 1).
        Cerca(0, 1, a.transform.right);
    }
}
