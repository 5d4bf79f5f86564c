/*
 * Tests for a money-clicker game. Each test starts from a cleared save and a fresh scene, drives
 * it with text commands through escena.Ejecutar and with simulated time through Motor.Avanzar,
 * then checks scene state, saved progress and lines written to the console. The constructor
 * redirects console output into pantalla and Dispose restores it, so Veces can count how often a
 * sound or log line appeared. xUnit builds a new instance for each test, so every test gets its
 * own pantalla and scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scene as escena does, from an empty save, and plays it through the engine's
/// host calls and the methods that escena's commands call. Pantalla holds what the screen showed.
/// </summary>
public class JuegoTests : IDisposable
{
    /// <summary>
    /// These are the base event amounts. An event's amount must be one of these times the bill
    /// level, with level 0 counted as 1.
    /// </summary>
    static readonly int[] Bases = { 500, 1000, 2000, 5000, 10000 };
    /// <summary>
    /// This is the real console writer, captured before redirection so Dispose can put it back.
    /// </summary>
    readonly TextWriter consola = Console.Out;
    readonly StringWriter pantalla = new StringWriter();
    Escena escena;

    public JuegoTests()
    {
        // Output is redirected before the scene is built so that lines logged during start-up,
        // such as the first music track, land in pantalla too.
        Console.SetOut(pantalla);
        // Clears stored progress so every scene in this test starts from an empty save unless the
        // test saves first.
        PlayerPrefs.DeleteAll();
        escena = NuevaEscena();
    }

    public void Dispose()
    {
        Console.SetOut(consola);
    }

    static Escena NuevaEscena()
    {
        // Resets the shared static engine world. The Guardar tests also call NuevaEscena mid-test
        // to reload a scene from what was saved.
        Motor.Limpiar();
        Escena nueva = new Escena();
        // The save is handed on at 0.1 s.
        Motor.Avanzar(.2f);
        return nueva;
    }

    int Veces(string linea)
    {
        // Counts whole lines equal to linea after trimming trailing whitespace, so "\r\n" endings
        // still match. A line that only contains linea as part of longer text does not count.
        return pantalla.ToString().Split('\n').Count(l => l.TrimEnd() == linea);
    }

    void SinIngresos()
    {
        // Locks every upgrade so slider incomes add no money during long Avanzar calls. Only
        // minigame or event payouts then reach PuntosBs.
        foreach (Mejorable mejora in escena.Mejorables)
        {
            mejora.Desbloqueado = false;
        }
    }

    /// <summary>
    /// Presses E until an event with an amount comes (case 8 is always 0);
    /// the money moves by what the banner says.
    /// </summary>
    int EventoConMonto()
    {
        // Gives up after 200 presses so a run with no amount-bearing event fails instead of
        // looping forever.
        for (int intento = 0; intento < 200; intento++)
        {
            int antes = escena.Admin.PuntosBs;
            escena.Ejecutar("tecla e");
            // The pattern matches an optional sign, an optional space, digits and " Bsf". For
            // example, "- 1000 Bsf" yields a sign of "-" and an amount of 1000. The ?? "" guards
            // against a null banner text.
            Match monto = Regex.Match(escena.Evento.TextoRecompensa.text ?? "", @"^([+-]?) ?(\d+) Bsf$");
            // Event 8 must leave the money unchanged, so the loop retries. Any other event must
            // move PuntosBs by the signed amount, and the helper returns the unsigned amount.
            if (escena.Evento.NumeroDeEvento != 8)
            {
                int valor = int.Parse(monto.Groups[2].Value);
                Assert.Equal(monto.Groups[1].Value == "-" ? -valor : valor, escena.Admin.PuntosBs - antes);
                return valor;
            }
            Assert.Equal(antes, escena.Admin.PuntosBs);
        }
        throw new Exception("No event with an amount came.");
    }

    [Fact]
    public void Dinero_PuntoSumaCompraRestaYLaEtiquetaLoMuestra()
    {
        escena.Admin.Punto(500);
        escena.Admin.Compra(200);

        // 500 in and 200 out leaves 300 in the counter, the label and the save.
        Assert.Equal(300, escena.Admin.PuntosBs);
        Assert.Equal("300 Bsf", escena.Admin.PuntosText.text);
        Assert.Equal(300, escena.Guardado.Progress.Puntos);
    }

    [Fact]
    public void Mejorar_PagaElCostoSubeElNivelYLoGuardaEnSuRanura()
    {
        escena.Admin.Punto(600);
        escena.Ejecutar("mejorar 1");

        Mejorable mototaxi = escena.Mejorables[1];
        // Worked numbers: 600 minus the first cost of 500 leaves 100. Level 1 then costs 1000 and
        // pays 120, and only save slot 1 records the level.
        Assert.Equal(100, escena.Admin.PuntosBs);
        Assert.Equal((1, 1000, 120), (mototaxi.Nivel, mototaxi.Costo, mototaxi.Puntos));
        Assert.Equal(new[] { 0, 1, 0 }, escena.Guardado.Progress.MejorablesNivel);
        Assert.Equal("Nivel : 1", mototaxi.NivelText.text);
    }

    [Fact]
    public void Mejorar_SinDineroNoCambiaNada_YAlNivelMaximoElBotonSeDeshabilita()
    {
        escena.Admin.Punto(99);
        escena.Ejecutar("mejorar 0");
        // 99 is one short of the 100 cost, so level, cost and money all stay the same.
        Assert.Equal((0, 100, 99), (escena.Mejorables[0].Nivel, escena.Mejorables[0].Costo, escena.Admin.PuntosBs));

        escena.Admin.Punto(1000000);
        // Twelve presses with ample money still stop at level 10, where the upgrade button is
        // disabled.
        for (int i = 0; i < 12; i++)
        {
            escena.Ejecutar("mejorar 0");
        }
        Assert.Equal(10, escena.Mejorables[0].Nivel);
        Assert.False(escena.Mejorables[0].BotonDeMejora.enabled);
    }

    [Fact]
    public void Ingresos_ElSliderSeLlenaPagaYSeVacia_SoloSiEstaDesbloqueado()
    {
        // Locks the third upgrade so its slider stays at 0 while the first two keep earning.
        escena.Mejorables[2].Desbloqueado = false;
        Motor.Avanzar(1.1f);
        // With 0.2 s already elapsed, another 1.1 s fills the first slider to 0.1 with no payout
        // yet.
        Assert.Equal(.1f, escena.Mejorables[0].SliderMuestra.value, 3);
        Assert.Equal(0, escena.Admin.PuntosBs);

        Motor.Avanzar(10);
        // Ten more seconds add 20 + 60 from the two unlocked upgrades. The first slider has
        // dropped below 0.1 again, which shows it paid and emptied.
        Assert.Equal(20 + 60, escena.Admin.PuntosBs);
        Assert.True(escena.Mejorables[0].SliderMuestra.value < .1f);
        Assert.Equal(0, escena.Mejorables[2].SliderMuestra.value);
    }

    [Fact]
    public void Billete_SubeNivelEtiquetaImagenYValor_YElGuardadoLoSigue()
    {
        // One press takes the bill from level 1 to 2, shows the picture billete2 and sets the
        // value to 200. The save stores the level, picture index 1 and the value.
        escena.Ejecutar("billete");

        Assert.Equal(2, escena.NivelBillete.Nivel);
        Assert.Equal("Nivel : 2", escena.NivelBillete.NivelText.text);
        Assert.Equal("billete2", escena.Billete.ImagenBillete.sprite.name);
        Assert.Equal(200, escena.Billete.Valor);
        SaveLoad.SaveData datos = escena.Guardado.Progress;
        Assert.Equal((2, 1, 200), (datos.NivelBillete, datos.NumeroSpriteBillete, datos.ValorBillete));

        // The last picture stays.
        for (int i = 0; i < 5; i++)
        {
            // Five more presses reach level 7. The value follows at 100 per level (700), but the
            // picture stops at billete4.
            escena.Ejecutar("billete");
        }
        Assert.Equal("billete4", escena.Billete.ImagenBillete.sprite.name);
        Assert.Equal(700, escena.Billete.Valor);
    }

    [Fact]
    public void Guardar_UnaEscenaNuevaLoRecupera_YTrasBorrarEmpiezaDeCero()
    {
        // 1000 minus the 500 upgrade cost leaves 500 before saving. The reloaded scene must
        // restore the money, the label, the bill, the upgrade's level, cost and pay, and a slider
        // maximum of 0.95.
        escena.Admin.Punto(1000);
        escena.Ejecutar("mejorar 1");
        escena.Ejecutar("billete");
        escena.Ejecutar("guardar");

        escena = NuevaEscena();
        Mejorable mototaxi = escena.Mejorables[1];
        Assert.Equal(500, escena.Admin.PuntosBs);
        Assert.Equal("500 Bsf", escena.Admin.PuntosText.text);
        Assert.Equal((2, 200, "billete2"), (escena.NivelBillete.Nivel, escena.Billete.Valor, escena.Billete.ImagenBillete.sprite.name));
        Assert.Equal((1, 1000, 120), (mototaxi.Nivel, mototaxi.Costo, mototaxi.Puntos));
        Assert.Equal(.95f, mototaxi.SliderMuestra.maxValue, 3);

        // After borrar, a fresh scene starts with 0 money, bill level 1 and upgrade level 0.
        escena.Ejecutar("borrar");
        escena = NuevaEscena();
        Assert.Equal((0, 1, 0), (escena.Admin.PuntosBs, escena.NivelBillete.Nivel, escena.Mejorables[1].Nivel));
    }

    [Fact]
    public void Evento_TeclaE_MuestraElBannerYMueveElDinero()
    {
        int monto = EventoConMonto();

        // With no bill presses the level is 1, so the amount equals a base value.
        Assert.Contains(monto, Bases);
        Assert.True(escena.Evento.BannerObj.activeSelf);
        Assert.False(string.IsNullOrEmpty(escena.Evento.Titulo.text));
    }

    [Fact]
    public void Evento_ElMontoEsLaBasePorElNivel_ElNivelCeroCuentaComoUno()
    {
        // Two presses raise the bill to level 3, so each amount is three times a base. Running 100
        // events covers many random picks.
        escena.Ejecutar("billete");
        escena.Ejecutar("billete");
        for (int i = 0; i < 100; i++)
        {
            int monto = EventoConMonto();
            Assert.True(monto % 3 == 0 && Bases.Contains(monto / 3), "amount " + monto);
        }

        // Even with the level forced to 0, the amount still equals a base value.
        escena.NivelBillete.Nivel = 0;
        for (int i = 0; i < 100; i++)
        {
            Assert.Contains(EventoConMonto(), Bases);
        }
    }

    [Fact]
    public void LaPrimeraLlamadaTemporizadaSoloArma_ElEventoA180YElMinijuegoA300()
    {
        // Elapsed time reaches 179.2 s and no warning sounds. At 181.2 s one warning sounds for
        // the event at 180 s, while the minigame, due at 300 s, opens only after the 120 s that
        // follow.
        Motor.Avanzar(179);
        Assert.Equal(0, Veces("♪ aviso"));

        Motor.Avanzar(2);
        Assert.Equal(1, Veces("♪ aviso"));
        Assert.False(escena.Evento.contenedorMinijuegos.activeSelf);

        Motor.Avanzar(120);
        Assert.True(escena.Evento.contenedorMinijuegos.activeSelf);
    }

    [Fact]
    public void Minijuego_TeclaR_AbreElContenedorJuegaYSumaElResultado()
    {
        // Incomes are locked so that PuntosBs can only come from the minigame result.
        SinIngresos();
        escena.Ejecutar("tecla r");
        Assert.True(escena.Evento.contenedorMinijuegos.activeSelf);
        Motor.Avanzar(.5f);
        // The minigame starts 0.5 s after the container opens, and its score object appears within
        // the following 10 s.
        Assert.True(escena.Minijuego.gameObject.activeSelf);
        Assert.False(escena.Evento.objPuntaje.activeSelf);
        Motor.Avanzar(10);
        Assert.True(escena.Evento.objPuntaje.activeSelf);

        escena.Ejecutar("arrastrar 0");
        Motor.Avanzar(26);
        // After 26 s more the round has ended. The number in "Has Obtenido N" must equal the money
        // gained, and the result line must be logged exactly once.
        Match resultado = Regex.Match(escena.Evento.puntosFinales.text, @"^Has Obtenido (\d+)$");
        Assert.True(resultado.Success);
        Assert.Equal(int.Parse(resultado.Groups[1].Value), escena.Admin.PuntosBs);
        Assert.Equal(1, Veces("* resultado Activo"));
    }

    [Fact]
    public void Atrapar_CadaMonedaTerminaUnaVez_LaCestaPuntuaPorNivel_YLaRondaSeReinicia()
    {
        SinIngresos();
        // This press sets the bill to level 2, the multiplier for each caught coin.
        escena.Ejecutar("billete");
        escena.Ejecutar("arrastrar 3");
        escena.Ejecutar("tecla r");
        Motor.Avanzar(45);

        int atrapadas = Veces("♪ atrapada"), perdidas = Veces("♪ perdida");
        // Over 45 s, each of 50 coins ends exactly once, either caught or lost.
        Assert.Equal(50, atrapadas + perdidas);
        Assert.True(atrapadas > 0 && perdidas > 0);
        // Caught coins times 10 times level 2 must equal what was paid into PuntosBs plus what
        // Minijuego.Puntos still holds. No spawned objects remain, which shows the round reset.
        Assert.Equal(atrapadas * 10 * 2, escena.Admin.PuntosBs + escena.Minijuego.Puntos);
        Assert.Equal(0, escena.Minijuego.ObjsInstanciados);
    }

    [Fact]
    public void Cesta_SigueAlPunteroYSoloAlSoltarQuedaEntreMenosCincoYCinco()
    {
        PointerEventData puntero = new PointerEventData { position = new Vector2(0, 8) };
        // Dragging follows the pointer freely to y 8. Only releasing clamps the basket to the
        // range [-5, 5].
        escena.Canasta.OnDrag(puntero);
        Assert.Equal(8, escena.Canasta.transform.position.y, 3);
        escena.Canasta.OnEndDrag(puntero);
        Assert.Equal(5, escena.Canasta.transform.position.y, 3);

        escena.Ejecutar("arrastrar -9");
        Assert.Equal(-5, escena.Canasta.transform.position.y, 3);
        escena.Ejecutar("arrastrar 3");
        // After the command the basket's x ends at 2 and its y at the requested 3.
        Assert.Equal((2f, 3f), (escena.Canasta.transform.position.x, escena.Canasta.transform.position.y));
    }

    [Fact]
    public void Musica_TocaUnaPistaYLaSiguienteCuandoTermina()
    {
        AudioClip[] pistas = escena.Musica.Clips;
        // The first track is the only clip logged once. Advancing by its length plus 0.1 s must
        // start the next clip, wrapping to index 0 after the last.
        int primera = Array.FindIndex(pistas, pista => Veces("♪ " + pista.name) == 1);
        Assert.True(primera >= 0);

        AudioClip siguiente = pistas[(primera + 1) % pistas.Length];
        Motor.Avanzar(pistas[primera].length + .1f);
        Assert.Equal(siguiente, escena.Musica.audioMusic.clip);
        Assert.Equal(1, Veces("♪ " + siguiente.name));
    }

    [Fact]
    public void Transeuntes_AparecenEnLaEsquina_YConTodosVisiblesElSpawnerSigue()
    {
        // At 9.7 s elapsed, the first active passer-by stands at (-8, -4).
        Motor.Avanzar(9.5f);
        GameObject primero = escena.Spawner.Objetos.First(o => o.activeSelf);
        Assert.Equal((-8f, -4f), (primero.transform.position.x, primero.transform.position.y));

        Motor.Avanzar(60);
        Assert.All(escena.Spawner.Objetos, o => Assert.True(o.activeSelf));
        // Once all passers-by are visible, hiding one lets the spawner bring it back within 10 s.
        primero.SetActive(false);
        Motor.Avanzar(10);
        Assert.True(primero.activeSelf);
    }

    [Fact]
    public void Video_CargadoMuestraSuBoton_VerloPaga5000PorNivel()
    {
        // After one bill press the loaded-video button shows. Watching pays 5000 times level 2
        // (10000) and hides the button, so a second watch pays nothing.
        escena.Ejecutar("billete");
        Assert.True(escena.Video.botonCargarVideo.activeSelf);

        escena.Ejecutar("video");
        Assert.Equal(10000, escena.Admin.PuntosBs);
        Assert.Equal("Has Obtenido 10000Bs, Por Visualizar un Video!", escena.Video.recompensaFinalText.text);
        Assert.False(escena.Video.botonCargarVideo.activeSelf);
        escena.Ejecutar("video");
        Assert.Equal(10000, escena.Admin.PuntosBs);
    }

    [Fact]
    public void Video_UnaCargaFallidaMuestraElBotonDeRecarga()
    {
        // The scene is built without NuevaEscena so that AdID can be emptied before the first
        // Avanzar. The load attempt that follows then fails and shows the reload button.
        Motor.Limpiar();
        escena = new Escena();
        escena.Video.AdID = "";
        Motor.Avanzar(.1f);
        Assert.True(escena.Video.botonReCargarVideo.activeSelf);
        Assert.False(escena.Video.botonCargarVideo.activeSelf);

        // recargar hides the reload button until the next 0.1 s step, when the failing load shows
        // it again.
        escena.Ejecutar("recargar");
        Assert.False(escena.Video.botonReCargarVideo.activeSelf);
        Motor.Avanzar(.1f);
        Assert.True(escena.Video.botonReCargarVideo.activeSelf);
    }
}
