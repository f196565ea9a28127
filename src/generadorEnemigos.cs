/*
 * Spawns enemigoPrefab every tiempoEntreGeneraciones seconds at a random point in a box around the
 * spawner, rangoX and rangoY to each side.
 */
using UnityEngine;

public class generadorEnemigos : MonoBehaviour
{
    public GameObject enemigoPrefab;
    public float tiempoEntreGeneraciones = 2f;
    public float rangoX = 5f;
    public float rangoY = 5f;

    private jugador player;

    private float tiempoTranscurrido;

    void Start()
    {
        player = FindObjectOfType<jugador>();
    }

    //para que cree uno cada 2 seg
    void Update()
    {
        tiempoTranscurrido += Time.deltaTime;

        if (tiempoTranscurrido >= tiempoEntreGeneraciones)
        {
            // Resetting to zero drops any overshoot past the interval, so at most one spawn
            // happens per frame.
            tiempoTranscurrido = 0f;
            GenerarEnemigo();
        }
    }

    //a cada enemigo le da un punto random y lo crea alla
    void GenerarEnemigo()
    {
        
        // At x = 0 with rangoX = 5, x lands in -5 to 5.
        float puntoInicialX = Random.Range(transform.position.x - rangoX, transform.position.x + rangoX);
        float puntoInicialY = Random.Range(transform.position.y - rangoY, transform.position.y + rangoY);

        Vector3 puntoInicial = new Vector3(puntoInicialX, puntoInicialY, 0f);
        Instantiate(enemigoPrefab, puntoInicial, Quaternion.identity);
    }
}
