using UnityEngine;

/// <summary>
/// Heart display driven by life; life below zero still only reaches the first heart.
/// </summary>
public class vidas : MonoBehaviour
{


    public GameObject[] hearts;


    public int life;
    void Update()
    {
        if (life < 1){
            // No null check, so once a heart is destroyed the next frame reaches a destroyed
            // object and throws.
            Destroy(hearts[0].gameObject);
        }

        else if (life < 2){
            Destroy(hearts[1].gameObject);
        }

        else if(life < 3){
            Destroy(hearts[2].gameObject);
        }
    }

    public void TakeDamage(int d)
    {
        life -= d;
    }
}
