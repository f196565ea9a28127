using UnityEngine;

public class arma : MonoBehaviour
{
    //variables
    public GameObject balaPrefab;
    /// <summary>
    /// Impulse mode applies the whole force at once, so this is the bullet's starting speed,
    /// divided by the prefab Rigidbody2D mass.
    /// </summary>
    public float fuerzaBala = 20;
    public Transform balaSpawn;

    private Vector2 mousePosition;


    /// <summary>
    /// Needs a Rigidbody2D on the bullet prefab, otherwise GetComponent returns null and AddForce
    /// throws.
    /// </summary>
    public void disparo()
    {
        //el arma dispara una bala
        //instanciar una bala, en la posicion del transform balaspawn,
        //ponerle fuerza osea un rigidbody2d
        GameObject bala = Instantiate(balaPrefab, balaSpawn.position, balaSpawn.rotation);

        //el transform balaspawn tiene la rotacion y mira para donde tiene que ir la bala
        bala.GetComponent<Rigidbody2D>().AddForce(balaSpawn.up * fuerzaBala, ForceMode2D.Impulse);
    }

}
