/*
 * Builds the game's only scene in code and then plays it one text command at a time. The
 * constructor creates each GameObject through small helpers: Nuevo parents it, Crear adds one
 * component, Oculto starts it inactive, and Lugar places it. It then fills every public reference
 * the scripts read. No frame is played here, so every Awake and Start waits for the first
 * Motor.Avanzar, when all references are already set. Ejecutar maps a command word to a call on
 * one of the built scripts or to simulated time passing on Motor.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's only scene, built in code as the inspector would: every script of src/ with the public
/// fields it reads filled. Ejecutar plays it from one typed command.
/// </summary>
public class Escena
{
    /// <summary>
    /// These references stay reachable after construction, and Ejecutar drives the scene through
    /// them.
    /// </summary>
    public SaveLoad Guardado;
    public Administrador Admin;
    public NivelBillete NivelBillete;
    public Billete Billete;
    public Mejorable[] Mejorables;
    public Evento Evento;
    public Minijuego00 Minijuego;
    public Canasta Canasta;
    public Spawner Spawner;
    public Musica Musica;
    public VideoRecompensa Video;

    public Escena()
    {
        // A loaded scene shows nothing while it is being set up.
        TextWriter pantalla = Console.Out;
        // Setting Text.text and calling SetActive(false) both write a line through Motor.Mostrar
        // to Console.Out. Pointing it at TextWriter.Null keeps the setup from printing the initial
        // labels and hidden objects.
        Console.SetOut(TextWriter.Null);

        // The save object is built first because Admin, NivelBillete and each upgrade take it as
        // SaveScript.
        Guardado = Crear<SaveLoad>("partida");
        // The level array has one slot per upgrade built below. Administrador.Cargar indexes it by
        // NumeroDeBoton 0 to 2, so it must be at least that long.
        Guardado.Progress = new SaveLoad.SaveData { MejorablesNivel = new int[3] };

        Admin = Crear<Administrador>("banco");
        Admin.PuntosText = Crear<Text>("dinero");
        Admin.SaveScript = Guardado;

        NivelBillete = Crear<NivelBillete>("billete");
        NivelBillete.NivelText = Crear<Text>("nivel");
        NivelBillete.Anim = NivelBillete.gameObject.AddComponent<Animator>();
        NivelBillete.SaveScript = Guardado;
        NivelBillete.AdminScript = Admin;
        // Billete shares the banknote's GameObject, so its Image and the level Animator sit on
        // that same object.
        Billete = NivelBillete.gameObject.AddComponent<Billete>();
        Billete.ImagenBillete = NivelBillete.gameObject.AddComponent<Image>();
        // Billete.SubidaNivel moves NumeroDeImagen forward up to index 3, then keeps showing
        // "billete4".
        Billete.Imagenes = new[] { Imagen("billete1"), Imagen("billete2"), Imagen("billete3"), Imagen("billete4") };
        NivelBillete.BilleteScript = Billete;
        Admin.NivelBilleteScript = NivelBillete;

        // Each upgrade's number equals its index in this array. Both the save slot and the
        // "mejorar n" command rely on that.
        Mejorables = new[]
        {
            Mejora(0, "empanadas", 100, 20),
            Mejora(1, "mototaxi", 500, 60),
            Mejora(2, "bodega", 2000, 150),
        };
        Admin.Mejorables = Mejorables;

        Evento = Crear<Evento>("evento");
        Evento.gameObject.AddComponent<AudioSource>().clip = Sonido("aviso");
        Evento.BannerObj = Oculto("banner");
        Evento.Anim = Evento.BannerObj.AddComponent<Animator>();
        Evento.Titulo = Crear<Text>("titulo", Evento.BannerObj.transform);
        Evento.Texto = Crear<Text>("historia", Evento.BannerObj.transform);
        Evento.TextoRecompensa = Crear<Text>("monto", Evento.BannerObj.transform);
        Evento.AdminScript = Admin;
        Evento.Nivel = NivelBillete;
        Evento.contenedorMinijuegos = Oculto("minijuegos");
        Evento.objPuntaje = Oculto("puntos", Evento.contenedorMinijuegos.transform);
        Evento.puntosFinales = Crear<Text>("resultado", Evento.contenedorMinijuegos.transform);
        Evento.presentacionAnim = Evento.puntosFinales.gameObject.AddComponent<Animator>();

        // The collectible is kept under a hidden parent, so that only its copies run.
        GameObject moneda = Nuevo("moneda", Oculto("moldes").transform);
        Coleccionable coleccionable = moneda.AddComponent<Coleccionable>();
        moneda.AddComponent<AudioSource>();
        coleccionable.ValorPunto = 10;
        coleccionable.Velocidad = 4;
        coleccionable.VelocidadRotacion = 180;
        coleccionable.ImagenTrans = Nuevo("imagen", moneda.transform).transform;
        coleccionable.Particulas = Crear<ParticleSystem>("chispas", moneda.transform);
        coleccionable.ClipsSonidos = new[] { Sonido("atrapada"), Sonido("perdida") };

        // The only minigame starts hidden inside the already hidden container.
        GameObject atrapar = Oculto("atrapar", Evento.contenedorMinijuegos.transform);
        Evento.minijuegos = new[] { atrapar };
        Minijuego = atrapar.AddComponent<Minijuego00>();
        // Three lanes sit at x = -6, at heights -3, 0 and 3, as children of the minigame.
        Minijuego.Posiciones = new[] { Lugar("carril", -6, -3, atrapar.transform), Lugar("carril", -6, 0, atrapar.transform), Lugar("carril", -6, 3, atrapar.transform) };
        Minijuego.Coleccionables = new[] { moneda };
        Minijuego.TiempoCadencia = .5f;
        Minijuego.PuntosText = Evento.objPuntaje.AddComponent<Text>();
        Minijuego.Nivel = NivelBillete;
        Minijuego.eventoScript = Evento;

        Canasta = Crear<Canasta>("cesta", atrapar.transform);
        Canasta.transform.position = new Vector3(2, 0, 0);
        // Motor.Capa registers layer names in order. On a fresh Motor, "Toque" becomes 1 and
        // "Limite" 2. Registering them here, before any Start, means LayerMask.GetMask finds them.
        Canasta.gameObject.layer = Motor.Capa("Toque");
        // The basket's box is 1 wide and 2 tall, centred at (2, 0).
        Canasta.gameObject.AddComponent<Collider2D>().size = new Vector2(1, 2);
        // "lienzo" stands at the origin. The stub's ScreenPointToLocalPointInRectangle subtracts
        // the rect's position, so a dragged point passes through unchanged.
        Canasta.canvasRectTransform = Crear<RectTransform>("lienzo");
        Canasta.Minijuego00Script = Minijuego;
        // This is a 1 by 20 box at x = 7 on layer "Limite", to the right of the basket.
        Collider2D borde = Crear<Collider2D>("borde", atrapar.transform);
        borde.transform.position = new Vector3(7, 0, 0);
        borde.gameObject.layer = Motor.Capa("Limite");
        borde.size = new Vector2(1, 20);

        Spawner = Crear<Spawner>("calle");
        Spawner.Objetos = new[] { Oculto("vendedor"), Oculto("vecina"), Oculto("motorizado") };
        Spawner.PosicionSpawn = Lugar("esquina", -8, -4, null);

        Musica = Crear<Musica>("radio");
        Musica.audioMusic = Musica.gameObject.AddComponent<AudioSource>();
        // The clips' lengths are 45, 30 and 60 seconds.
        Musica.Clips = new[] { Sonido("salsa", 45), Sonido("merengue", 30), Sonido("gaita", 60) };

        Video = Crear<VideoRecompensa>("publicidad");
        // The stub ad fails to load only for an empty id. Setting VIDEO_AD_ID to an empty string
        // therefore makes every load fail, while leaving it unset uses "recompensa".
        Video.AdID = Environment.GetEnvironmentVariable("VIDEO_AD_ID") ?? "recompensa";
        Video.botonCargarVideo = Oculto("ver video");
        Video.botonReCargarVideo = Oculto("recargar video");
        Video.recompensaFinalText = Crear<Text>("premio");
        Video.animadores = new[] { Video.recompensaFinalText.gameObject.AddComponent<Animator>(), Video.gameObject.AddComponent<Animator>() };
        Video.nivelBilleteScript = NivelBillete;
        Video.administradoScript = Admin;

        Console.SetOut(pantalla);
    }

    /// <summary>
    /// Runs one typed command. A hidden or disabled button, or anything unknown, prints one line
    /// saying so and changes nothing.
    /// </summary>
    public void Ejecutar(string linea)
    {
        // The command word is the text before the first space, and the argument is the rest,
        // trimmed. A blank line yields no parts, so orden is empty and falls to default.
        string[] partes = linea.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string orden = partes.Length > 0 ? partes[0] : "";
        string dato = partes.Length > 1 ? partes[1].Trim() : "";
        switch (orden)
        {
            // Parsing uses the invariant culture, so "0.5" means half a second under any locale.
            // Avanzar rounds to whole 1/30 s frames: 0.5 gives 15 frames. An unparsable number
            // fails the guard and reaches default.
            case "esperar" when float.TryParse(dato, NumberStyles.Float, CultureInfo.InvariantCulture, out float segundos):
                Motor.Avanzar(segundos);
                break;
            case "tecla" when dato.Length > 0:
                // The key stays pending until the one frame played next. Only that frame's
                // GetKeyDown sees it, because Motor clears the key when the frame ends.
                Motor.PulsarTecla(dato);
                Motor.Avanzar(Motor.Cuadro);
                break;
            // A non-number or an index outside 0 to 2 fails the guard and is reported as an
            // unknown command.
            case "mejorar" when int.TryParse(dato, out int numero) && numero >= 0 && numero < Mejorables.Length:
                if (Mejorables[numero].BotonDeMejora.enabled)
                {
                    Mejorables[numero].Presion();
                }
                else
                {
                    Console.WriteLine("El botón de mejora " + numero + " está deshabilitado.");
                }
                break;
            case "billete":
                NivelBillete.Presion();
                break;
            case "arrastrar" when float.TryParse(dato, NumberStyles.Float, CultureInfo.InvariantCulture, out float altura):
                // The whole drag happens at once: OnDrag and then OnEndDrag, both with the point
                // (0, altura), with no frame between them.
                PointerEventData puntero = new PointerEventData { position = new Vector2(0, altura) };
                Canasta.OnDrag(puntero);
                Canasta.OnEndDrag(puntero);
                break;
            case "video":
                Pulsar(Video.botonCargarVideo, Video.MostrarVideo);
                break;
            case "recargar":
                Pulsar(Video.botonReCargarVideo, Video.CargarVideoRecompensa);
                break;
            case "guardar":
                Guardado.Save();
                break;
            case "borrar":
                Guardado.DestroySave();
                break;
            default:
                Console.WriteLine("Orden desconocida: " + linea);
                break;
        }
    }

    /// <summary>
    /// Only the button's own active flag is checked. Both video buttons have no parent, so that
    /// flag alone decides whether they are shown.
    /// </summary>
    static void Pulsar(GameObject boton, Action accion)
    {
        if (boton.activeSelf)
        {
            accion();
        }
        else
        {
            Console.WriteLine("El botón " + boton.name + " está oculto.");
        }
    }

    /// <summary>
    /// Every upgrade starts unlocked with a cap of level 10. Costo and DuplicadorDeCosto both
    /// receive the given cost, and Puntos and DuplicadorDePunto the given points; for example,
    /// "mototaxi" gets 500 and 60. The cost and gain labels are children named after the upgrade,
    /// so their printed lines say which upgrade changed.
    /// </summary>
    Mejorable Mejora(int numero, string nombre, int costo, int puntos)
    {
        Mejorable mejora = Crear<Mejorable>(nombre);
        mejora.NumeroDeBoton = numero;
        mejora.Costo = costo;
        mejora.DuplicadorDeCosto = costo;
        mejora.Puntos = puntos;
        mejora.DuplicadorDePunto = puntos;
        mejora.NivelMaximo = 10;
        mejora.Velocidad = .5f;
        mejora.Desbloqueado = true;
        mejora.BotonDeMejora = mejora.gameObject.AddComponent<Button>();
        mejora.NivelText = mejora.gameObject.AddComponent<Text>();
        mejora.CostoText = Crear<Text>("costo " + nombre, mejora.transform);
        mejora.ValorText = Crear<Text>("ganancia " + nombre, mejora.transform);
        mejora.SliderMuestra = mejora.gameObject.AddComponent<Slider>();
        mejora.AdminScript = Admin;
        mejora.SaveScript = Guardado;
        return mejora;
    }

    /// <summary>
    /// SetParent keeps world position. The new object starts at the origin, so under a parent its
    /// local position is set to cancel the parent's.
    /// </summary>
    static GameObject Nuevo(string nombre, Transform padre = null)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.SetParent(padre);
        return objeto;
    }

    static T Crear<T>(string nombre, Transform padre = null) where T : Component
    {
        return Nuevo(nombre, padre).AddComponent<T>();
    }

    /// <summary>
    /// SetActive(false) prints "- name"; inside the constructor that line is silenced.
    /// </summary>
    static GameObject Oculto(string nombre, Transform padre = null)
    {
        GameObject objeto = Nuevo(nombre, padre);
        objeto.SetActive(false);
        return objeto;
    }

    /// <summary>
    /// The position is set after parenting and is taken as world coordinates.
    /// </summary>
    static Transform Lugar(string nombre, float x, float y, Transform padre)
    {
        Transform lugar = Nuevo(nombre, padre).transform;
        lugar.position = new Vector3(x, y, 0);
        return lugar;
    }

    /// <summary>Blank placeholder art and sound: a name, and for a clip its length in seconds.</summary>
    static Sprite Imagen(string nombre)
    {
        return new Sprite { name = nombre };
    }

    static AudioClip Sonido(string nombre, float segundos = 1)
    {
        return new AudioClip { name = nombre, length = segundos };
    }
}
