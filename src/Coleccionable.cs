/*
 * Moves a collectible along its local x each physics step while spinning its image, and casts a
 * 0.1-unit ray ahead every frame. A "Toque" hit awards ValorPunto through that collider's Canasta,
 * while a "Limite" hit awards nothing. Either way it plays a clip, shows particles, stops and is
 * destroyed four seconds later.
 */
using UnityEngine;

public class Coleccionable : MonoBehaviour
{
    public int ValorPunto;
    public float Velocidad;

    Ray2D Rayo;
    RaycastHit2D Impacto;

    int Mascara, MascaraLimite;

    Canasta CanastaScript;

    bool Activo;
    public float VelocidadRotacion;
    public Transform ImagenTrans;
    AudioSource Sonido;
    public ParticleSystem Particulas;
    public AudioClip[] ClipsSonidos = new AudioClip[2];

    void Start()
    {
        Mascara = LayerMask.GetMask("Toque");
        MascaraLimite = LayerMask.GetMask("Limite");
        Sonido = GetComponent<AudioSource>();
        Activo = true;
    }

    void FixedUpdate()
    {
        if (Activo == true)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so Velocidad is in units
            // per second.
            transform.Translate(new Vector3(Time.deltaTime * Velocidad, 0, 0));
        }
    }

    void Update()
    {
        ImagenTrans.Rotate(new Vector3(0, 0, Time.deltaTime * VelocidadRotacion));

        if (Physics2D.Raycast(transform.position, transform.right, .1f, Mascara) && Activo == true)
        {
            Impacto = Physics2D.Raycast(transform.position, transform.right, 1, Mascara);
            CanastaScript = Impacto.collider.GetComponent<Canasta>();
            CanastaScript.Punto(ValorPunto);

            Sonido.clip = ClipsSonidos[0];
            Sonido.pitch = Random.Range(.8f, 1.2f);
            Sonido.Play();

            Particulas.Play();
            // Clearing Activo stops the movement and blocks a second score while the object
            // lingers.
            Activo = false;
            ImagenTrans.gameObject.SetActive(false);

            // The delay gives this object's AudioSource time to play the clip before the object is
            // removed.
            Destroy(gameObject, 4);
        }

        else if (Physics2D.Raycast(transform.position, transform.right, .1f, MascaraLimite) && Activo == true)
        {
            Sonido.clip = ClipsSonidos[1];
            Sonido.pitch = Random.Range(.8f, 1.2f);
            Sonido.Play();

            Particulas.Play();
            Activo = false;
            ImagenTrans.gameObject.SetActive(false);

            Destroy(gameObject, 4);
        }
    }
}
