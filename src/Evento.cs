/*
 * Drives timed random happenings and minigames. Every 180 seconds Eventos draws one of 19 scripted
 * money events, scales its amount by the player level, adds or subtracts it through Administrador
 * and shows it in a banner. Every 300 seconds EjecutarMinijuego opens the minigame container,
 * picks a minigame and starts it ten seconds later. Both schedules skip their first invocation
 * through PrimeraVez and PrimeraVezMinijuego. A finished minigame reports its score through
 * TerminarUnMinijuego, which credits it and triggers the result animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Evento : MonoBehaviour
{
    /// <summary>
    /// Title, body and amount label of the event banner, rewritten by every shown event.
    /// </summary>
    public Text Titulo;
    public Text Texto;
    public Text TextoRecompensa;
    public int NumeroDeEvento;
    public Animator Anim;
    public Administrador AdminScript;
    /// <summary>
    /// Its Nivel field multiplies every event amount.
    /// </summary>
    public NivelBillete Nivel;
    public GameObject BannerObj;
    /// <summary>
    /// Amount of the current event, shared by the switch cases and the banner label.
    /// </summary>
    int Valor;
    /// <summary>
    /// 0 until the first Eventos call and 1 afterwards; it gates whether an event is shown.
    /// </summary>
    int PrimeraVez;
    public GameObject contenedorMinijuegos;
    /// <summary>
    /// Indexed by the random pick in SeleccionarMinijuego; that index also names the start method
    /// that gets invoked.
    /// </summary>
    public GameObject[] minijuegos;
    int numeroMiniJuego;
    public GameObject objPuntaje;
    public Animator presentacionAnim;
    /// <summary>
    /// Counts EjecutarMinijuego calls; only the first call is skipped.
    /// </summary>
    int PrimeraVezMinijuego;
    public Text puntosFinales;
    public AudioSource sonidosEvento;

    void Start()
    {
        // The first call comes after 0.1 s but is swallowed by the PrimeraVez gate, so the first
        // visible event appears at about 180.1 s.
        InvokeRepeating("Eventos", .1f, 180);
        // In the same way, the first minigame opens at about 300.1 s, because the 0.1 s call only
        // advances the counter.
        InvokeRepeating("EjecutarMinijuego", .1f, 300);
        // Resetting here is still in time, because the repeating calls start 0.1 s later.
        PrimeraVez = 0;
        PrimeraVezMinijuego = 0;
        sonidosEvento = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown("e"))
        {
            // Eventos draws its own number straight away, so this key only forces an event now and
            // cannot pick which one; before the first timed call it only arms the gate.
            NumeroDeEvento = Random.Range(0, 19);
            Eventos();
        }
        if (Input.GetKeyDown("r"))
        {
            // Each press also advances the counter, so a press before 0.1 s takes the place of the
            // skipped first call.
            EjecutarMinijuego();
        }
    }

    /// <summary>
    /// Runs on the 300 s schedule and from the r key.
    /// </summary>
    void EjecutarMinijuego()
    {
        if (PrimeraVezMinijuego > 0)
        {
            sonidosEvento.Play();
            contenedorMinijuegos.SetActive(true);
            // The sound and the container come half a second before a minigame is picked and
            // shown.
            Invoke("SeleccionarMinijuego", .5f);
        }
        PrimeraVezMinijuego += 1;
    }

    void SeleccionarMinijuego()
    {
        // Integer Random.Range excludes the maximum, which gives a valid index for a non-empty
        // array; with an empty array it returns 0 and the next line throws.
        numeroMiniJuego = Random.Range(0, minijuegos.Length);
        minijuegos[numeroMiniJuego].SetActive(true);
        // The method name is built from the index: index 0 runs IniciarMinijuego0 ten seconds
        // after the minigame is shown.
        Invoke("IniciarMinijuego" + numeroMiniJuego, 10);
    }

    /// <summary>
    /// Reached only through the name built in SeleccionarMinijuego.
    /// </summary>
    void IniciarMinijuego0()
    {
        // The score panel appears before spawning begins.
        objPuntaje.SetActive(true);
        // Starts the minigame that SeleccionarMinijuego drew and activated.
        minijuegos[numeroMiniJuego].GetComponent<Minijuego00>().Iniciar();
    }

    /// <summary>
    /// Called by Minijuego00 when its round ends, with that round's total.
    /// </summary>
    public void TerminarUnMinijuego(int valor)
    {
        print("Llegaron al Evento" + valor);
        puntosFinales.text = "Has Obtenido " + valor;
        // Punto is the crediting call, so the minigame total is added to the balance.
        AdminScript.Punto(valor);
        presentacionAnim.SetTrigger("Activo");
    }

        /// <summary>
        /// Runs on the 180 s schedule and from the e key.
        /// </summary>
        void Eventos()
    {
        // Random.Range with ints excludes the maximum, so this draws 0 to 18, one for each case.
        NumeroDeEvento = Random.Range(0, 19);
        // Skips only the very first call; every later call shows an event.
        if (PrimeraVez == 1)
        {
            // One sound for each shown event, played before the case runs.
            sonidosEvento.Play();
            // Every case follows one pattern. The base amount is multiplied by Nivel.Nivel, or
            // used alone at level 0, so levels 0 and 1 pay the same. Then Punto adds it or Compra
            // subtracts it, and the title, text, signed amount, Menu trigger and banner follow.
            switch (NumeroDeEvento)
            {
                case 0:
                    // Example: at level 4 this case pays 1000 × 4 = 4000, shown as "+ 4000 Bsf".
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    // Punto is the crediting call, used by every gain case.
                    AdminScript.Punto(Valor);
                    Titulo.text = "¡Casualidad!";
                    Texto.text = "Haciendo tu travesía matutina te encuentras con una casualidad, " +
                        "¡Has encontrado una cartera! Decides quedarte con el efectivo pero dejas la cartera, la educación ante todo.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    // The Menu trigger together with the active banner makes the event visible.
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 1:
                    // Loss of half of case 0's base, 500 × level, which is 1500 at level 3.
                    if (Nivel.Nivel == 0) { Valor = 500; }
                    else { Valor = 500 * Nivel.Nivel; }


                    // Compra is the same call Mejorable.Presion uses to pay a cost, so here it
                    // removes Valor from the balance.
                    AdminScript.Compra(Valor);
                    Titulo.text = "¿Alguien vio mi cartera?";
                    Texto.text = "De vuelta a casa te das cuenta que al tocar tus bolsillos está tu móvil, tus llaves, pero falta algo... ¡La cartera! Las has perdido de camino a casa.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 2:
                    // Twice case 0's base: level 3 gives 6000.
                    if (Nivel.Nivel == 0) { Valor = 2000; }
                    else { Valor = 2000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¿Quién dejo esto aquí?";
                    Texto.text = "En el transporte público tienes el privilegio de sentarte en un puesto, pero ¿Qué hay a tu lado? Exacto, 20 dólares, te los quedas y lo vendes al mejor postor.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 3:
                    // Loss of 1000 per level, which is 2000 at level 2.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "Acontecimientos Clandestinos.";
                    Texto.text = "En el transporte público se suben dos sujetos con apariencia un poco extraña, y por mala suerte, " +
                        "resultan ser ladrones, les roban a todos y corres la misma suerte que ellos.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 4:
                    // Gain of 2000 per level, also 2000 at level 0.
                    if (Nivel.Nivel == 0) { Valor = 2000; }
                    else { Valor = 2000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¡Lo lograste!";
                    Texto.text = "Ves una creciente fila de personas que entrarán en un abasto, decides colocarte en la fila también y " +
                        "consigues algunos suministros más baratos de lo normal, ¡Buena decisión!";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 5:
                    // Loss of 1000 per level, half the gain of case 4.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "¡No lo lograste!";
                    Texto.text = "Ves una creciente fila de personas que entrarán en un abasto, decides colocarte en la fila también, pero el vigilante del local les dice que desafortunadamente, " +
                        "se acabaron los productos, la próxima vez será mejor.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 6:
                    // Largest gain in the table: 10000 at levels 0 and 1, 20000 at level 2. The
                    // int product wraps past int.MaxValue for levels above 214748.
                    if (Nivel.Nivel == 0) { Valor = 10000; }
                    else { Valor = 10000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¡Buena Suerte!";
                    Texto.text = "Jugando la lotería decidiste arriesgarte a jugar una hora con el burro, y afortunadamente, casi por obra de los astros, ganaste, salió el burro.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 7:
                    // Largest loss in the table: 5000 per level, which is 15000 at level 3.
                    if (Nivel.Nivel == 0) { Valor = 5000; }
                    else { Valor = 5000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "¡Mala Suerte!";
                    Texto.text = "Jugando la lotería decidiste arriesgarte a jugar una hora con el alacrán, después de un rato, " +
                        "consultas en tu página de lotería de confianza y bueno, salió el Caimán.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 8:
                    // Zero at any level, so Punto changes nothing.
                    if (Nivel.Nivel == 0) { Valor = 0; }
                    else { Valor = 0 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¿Hay algún problema oficial?";
                    Texto.text = "Fuiste de Compras y de regreso a tu casa, a altas horas de la noche, te detienen unos oficiales de policía y solamente te revisan, por seguridad, claro.";
                    // No sign is prepended, so the label reads plain "0 Bsf".
                    TextoRecompensa.text = Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 9:
                    // Up to case 11, odd cases subtract and even cases add.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "Mala Suerte!";
                    Texto.text = "Fuiste de Compras y de regreso a tu casa, a altas horas de la noche, te detienen unos oficiales de policía y sin percatarte te sacan el celular al revisarte, " +
                        "¿Un país donde la propia policía te J*de? pues sí, desafortunadamente sí.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 10:
                    // Gain of 2000 per level.
                    if (Nivel.Nivel == 0) { Valor = 2000; }
                    else { Valor = 2000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "Muy buenos.";
                    Texto.text = "Saliste de fiesta con unos panas, andan de buenas y te brindan las cervezas y un menú en el sitio, ¡Que buenos amigos tienes!";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 11:
                    // Loss of 1000 per level, half the gain of case 10.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "¡Te quiero amigo!";
                    Texto.text = "Saliste de fiesta con unos panas, pero uno de ellos no tiene el efectivo suficiente y como buenos amigos que somos, le brindamos una cerveza y un menú, ¿Para qué están los amigos si no es para apoyarse?";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 12:
                    // From here the alternation shifts: 12, 14 and 16 subtract, while 13, 15, 17
                    // and 18 add.
                    if (Nivel.Nivel == 0) { Valor = 500; }
                    else { Valor = 500 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "No hay efectivo!";
                    Texto.text = "Buscando efectivo en la calle, hay una fila de personas que terminan en el cajero automático de ese banco, decides hacer la cola pero cuando llegas no hay efectivo.";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 13:
                    // Gain of 1000 per level, double case 12's loss.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "Buena Suerte!";
                    Texto.text = "Buscando efectivo en la calle, Por misterios del universo, consigues un cajero con el suficiente efectivo y " +
                        "sin aparentes personas en la fila, logras tener efectivo sin estrés ni gente a tu alrededor.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 14:
                    // Loss of 1000 per level.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "No hay Punto!";
                    Texto.text = "Al hacer un viaje corto, ves que en una de las calles están vendiendo productos a un buen precio, decides formar parte de la fila y después de una larga espera, al llegar parece que el punto de venta no sirve, ¿Tendrás el suficiente efectivo?";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 15:
                    // Gain of 2000 per level, double case 14's loss.
                    if (Nivel.Nivel == 0) { Valor = 2000; }
                    else { Valor = 2000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "Pura Suerte!";
                    Texto.text = "Al hacer un viaje corto, ves que en una de las calles están vendiendo productos a un buen precio, decides formar parte de la fila y después de una larga espera, consigues estos productos, lo logramos.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 16:
                    // Loss of 1000 per level.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Compra(Valor);
                    Titulo.text = "No hay Punto.";
                    Texto.text = "Saliendo del trabajo, algo ruge, y efectivamente te das cuenta de que es tu estómago, decides ir a comprar unos hot dogs y en el puesto no hay punto de venta, ¿Compras en efectivo o con un vale?";
                    TextoRecompensa.text = "- " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 17:
                    // Gain of 2000 per level.
                    if (Nivel.Nivel == 0) { Valor = 2000; }
                    else { Valor = 2000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¡Si hay punto!";
                    Texto.text = "Saliendo del trabajo, algo ruge, y efectivamente te das cuenta de que es tu estómago, decides ir a comprar unos hot dogs y en el puesto hay punto de venta, ¿Pagarás con tarjeta de débito o crédito?";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
                case 18:
                    // Gain of 1000 per level, which is 5000 at level 5.
                    if (Nivel.Nivel == 0) { Valor = 1000; }
                    else { Valor = 1000 * Nivel.Nivel; }

                    AdminScript.Punto(Valor);
                    Titulo.text = "¡Estamos de suerte!";
                    Texto.text = "Haciendo la fila para comprar alimentos, tienes suerte de que hay suficientes cajeros para que la fila se disperse con rapidez, Cosa que es raro pero ahorras tiempo en ello.";
                    TextoRecompensa.text = "+ " + Valor + " Bsf";
                    Anim.SetTrigger("Menu");
                    BannerObj.SetActive(true);
                    break;
            }
        }

        // Set after the switch, so the first call only arms the gate and later calls show events.
        PrimeraVez = 1;
    }
}
