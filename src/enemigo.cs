using UnityEngine;
using UnityEngine.Tilemaps;

public class enemigo : MonoBehaviour
{
    //Variables

    //velocidad a la que el enemigo persigue al objeto
    public float velocidad = 3.0f; 
    private Transform target; 

    //al empezar la escena busca al player porque tenemos seteado en los prefabs
    //bichos el tag player
    void Start()
    {
        // Finds one object tagged Player when spawned; if none exists this throws and target stays
        // null.
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    //----------------------------------
    //que lo persiga
    void Update(){
        //calculamos la direccion de objetivo respecto
        //al enemigo y guardamos la direccion en la variable
        Vector3 direction = target.position - transform.position;

        //armamos un angulo con la direccion que tiene que seguir
        //el sprite renderer segun la direccion del personaje
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        
        //hacemos el flip con el sprite renderer
        //y justamente comparamos si el angulo apunta a la izquierda (mas de 90 o menos de -90)
        GetComponent<SpriteRenderer>().flipX = angle > 90 || angle < -90;

        //hacemos un move towards pero pasamos el objetivo como objetivo objetivo, 
        //sino se metia en el piso se movia lentamente
        transform.position = Vector2.MoveTowards(transform.position, target.position, velocidad * Time.deltaTime);
    }
    //----------------------------------
    //con los collisions
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //si tocan al personaje se le muere un enemigo
        if (collision.gameObject.tag == "Player")
        {
            // The enemy disappears on touching the player; the heart is taken by the player's own
            // collision handler.
            Destroy(gameObject);
        }

        //si la bala pega en el enemigo se le muere el enemigo
        if (collision.gameObject.tag == "Bala")
        {
            //singleton de la de las estadisticas que actualiza la puntuacion
            puntuacion.instance.ActualizarPuntuacion();
            // Score is added before destroying, so each bullet hit counts exactly once for this
            // enemy.
            Destroy(gameObject);
        }
    }
}
