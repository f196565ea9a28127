using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts kills and triggers the win screen at 40.
/// </summary>
public class puntuacion : MonoBehaviour
{
    public static puntuacion instance;

    //variables
    [SerializeField] private TextMeshProUGUI _puntuacionActual; //referencia al display del texto
    private int _puntuacion; //puntuacion actual

    public AudioSource src;
	public AudioClip sfx1;

    private void Awake() //el awake se ejecuta siempre primero
    {
        // First instance wins; enemies reach the score only through this static field.
        if (instance == null)
        {
            instance = this; //se indica que la instancia es esta
        }
    }

    void Start()
    {
        // Start runs after every Awake, so the text shows 0 once the field is ready.
        _puntuacionActual.text = _puntuacion.ToString(); //se transforma el int en string y se muestra el texto
    }

    //en otros scripts cuando queremos que actualice la puntuacion llamamos a esta funcion
    public void ActualizarPuntuacion()
    {
        src.clip = sfx1;
        src.Play();
        _puntuacion++; //se suma la puntuacion en 1
        _puntuacionActual.text = _puntuacion.ToString(); //se actualiza el texto de la puntuacion


        // Equality fires only once; kills past 40 keep counting while time is frozen without
        // calling it again.
        if (_puntuacion == 40)
        {
            GameMananger.instance.Ganaste();
        }
    }
}
