using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Holds the win and game over screens and the scene restart, reached through instance.
/// </summary>
public class GameMananger : MonoBehaviour
{
    public static GameMananger instance; //singleton

    //variables
    [SerializeField] private GameObject _gameoverCanvas; //variable para desactivar canvas del game over
    [SerializeField] private GameObject _ganasteCanvas; //variable para desactivar canvas de ganaste

    public AudioSource src;
	public AudioClip sfx1;
    public AudioClip sfx2;

	private void Awake() //el awake se ejecuta siempre primero
    {
        // Only the first instance is kept; later ones still run Awake and reset timeScale.
        if (instance == null)
        {
            instance = this; //se indica que la instancia es esta
        }

        // A reloaded scene inherits timeScale 0 from the pause, so it is set back to 1 here.
        Time.timeScale = 1;//que vuelva a correr el tiempo
    }

    public void GameOver() //funcion para llamar cuando muere el jugador
    {
        _gameoverCanvas.SetActive(true); //se activa el canvas
        // Stopping time freezes Update movement and FixedUpdate physics until the scene reloads.
        Time.timeScale = 0f; //se pausa el juego

        src.clip = sfx1;
        src.Play();

    }
    
    public void Ganaste() //funcion para llamar cuando gana el jugador
    {
        _ganasteCanvas.SetActive(true); //se activa el canvas
        Time.timeScale = 0f; //se pausa el juego

        src.clip = sfx2;
        src.Play();
        
    }
    
    public void RestartGame() //funcion que va en el boton del canvas
    {
        // Reloading the same scene resets score, hearts and enemies.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex); //se reinicia la escena
    }
}
