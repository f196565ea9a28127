using UnityEngine;

public class jugador : MonoBehaviour
{
    //velocidad del jugador
    public float moveSpeed = 5f;

    //distancia del arma
    public float distanciaArma = 2f;

    //comunicacion script a script, para llamarlas que nos moleste por ahora
    public Rigidbody2D rb;
    public arma arma;
    public Transform weapon;

    //dirección del movimiento horizontal y vertical
    //en vector 2 y ponemos .normalized para q no sea mayor a 1
    private Vector2 moveDirection;

    //posicion del mouse
    //en vector 2 saber la posicion del mouse creada en el "main" de la camara
    private Vector2 mousePosition;

    //Animator
    private Animator Animator;

    //SpriteRenderer
    private SpriteRenderer SpriteRenderer;

    //lista de corazones, al principio estaban estos objetos en el Canvas y ahora estan en el player
    public GameObject[] hearts;
    /// <summary>
    /// Expected to start at 3 with three hearts; values above 3 remove no heart until it drops.
    /// </summary>
    public int vidas;

    public AudioSource src;
	public AudioClip sfx1;
    public AudioClip sfx2;


    void Start()
    {
        Animator = GetComponent<Animator>(); //que agarre el animator
        SpriteRenderer = GetComponent<SpriteRenderer>(); //que agarre el spriterenderer
    }

    void Update()
    {

        // Keeps the body from spinning after hits with enemies.
        rb.rotation = 0; //que no gire el rb para que es re molesto malisimo jugar asi del orto

        // Only one heart goes per frame; the null checks stop a destroyed heart being destroyed
        // and the sound replayed each frame.
        if (vidas < 1 && hearts[0] != null){
            Destroy(hearts[0].gameObject);
            src.clip = sfx2;
            src.Play();
        }

        else if (vidas < 2 && hearts[1] != null){
            Destroy(hearts[1].gameObject);
            src.clip = sfx2;
            src.Play();
        }

        else if (vidas < 3 && hearts[2] != null){
            Destroy(hearts[2].gameObject);
            src.clip = sfx2;
            src.Play();
        }

        //detectos el movimiento del personaje 
        float movimientoHorizontal = Input.GetAxisRaw("Horizontal"); //agarramos el raw
        float movimientoVertical = Input.GetAxisRaw("Vertical"); ////agarramos el raw

        // When there is no horizontal input the last facing is kept.
        if (movimientoHorizontal < 0)
            {
                // Si se mueve hacia la izquierda, voltea el sprite
                SpriteRenderer.flipX = true;
            }
            else if (movimientoHorizontal > 0)
            {
                // Si se mueve hacia la derecha, no voltea el sprite
                SpriteRenderer.flipX = false;
            }

        if (movimientoHorizontal != 0 || movimientoVertical != 0){
            Animator.SetBool("running", true); //le mandamos al animator si pasa esto que se ponga en true el estado running
        }
        else{
            Animator.SetBool("running", false); //si no pasa esto que se ponga en flase el estado running
        }

        //chequeamos el clickeo del mouse, que se dispare la bala
        if (Input.GetMouseButtonDown(0))
        {
            // The bullet leaves from the weapon spawn point using the aim set in the last
            // FixedUpdate.
            arma.disparo(); //el arma dispara una bala
            src.clip = sfx1;
            src.Play();
        }

        //le guardamos en el vector 2 lo que pasa en el el movimiento horizontal y vertical
        //y el normalized hace que no se pase de 1 la velocidad
        moveDirection = new Vector2(movimientoHorizontal, movimientoVertical).normalized;

        //le guardamos en un vector2 lo que esta "mirando" el mouse
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); //hay proyectar el mouse en la camara para tener bien las referencia
    }

    /// <summary>
    /// Setting velocity here matches the physics step; in Update movement stuttered.
    /// </summary>
    private void FixedUpdate()
    {
        //setea el movimiento horizontal y vertical  
        //lo del velo debe ser en el fixed nose porque pero quedan trancos
        //en el update
        //y la velocidad
        rb.velocity = new Vector2(moveDirection.x * moveSpeed, moveDirection.y * moveSpeed);
        

        //calcula la direccion para apuntar en el "mouse"
        Vector2 direccionApuntada = mousePosition - rb.position;
        // If the mouse is exactly on the player, Normalize leaves zero and the weapon sits on the
        // player.
        direccionApuntada.Normalize();

        //la antena o cualquier arma SIEMPRE EL ARMA del personaje hacia donde apunta el "mouse"
        Vector2 armaPosicion = (Vector2)transform.position + direccionApuntada * distanciaArma;
        weapon.position = armaPosicion;

        //establece su dirección para usarse con la antena
        weapon.up = direccionApuntada;
    }

    

    //aca restamos las vidas y si llega a 0 ejecuta el codigo de game over, con el singleton a la funcion del gameMananger
    public void RestarVida(){
        vidas--;
        // Less than or equal so extra hits after zero do not skip the game over, though each hit
        // calls it again.
        if(vidas <= 0){
            //se ejecuta logica del GM
            GameMananger.instance.GameOver();
        }
    }

    //cuando chocan con un enemigo restamos una vida
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Each touch costs one life; an enemy destroys itself on touch so it cannot hit twice.
        if(collision.gameObject.tag == "Enemy"){
            RestarVida();
        }
    }
}
