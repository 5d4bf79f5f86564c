// Stand-in for the Unity engine: only the members that the game's scripts call, done plainly, with a
// frame loop that runs the scripts in simulated time. What a player would see or hear is written as
// one line to standard output; print and script errors go to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object and its children with their components' public fields. References that
        /// point inside the copied hierarchy point at the copies; the copy stands at position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy keeps the original's name with no "(Clone)" suffix. Only
            // public instance fields are copied, not private serialized ones. Awake on the copy
            // waits for the next frame, whereas Unity runs it inside Instantiate.
            var copias = new Dictionary<Object, Object>();
            GameObject copia = Copiar(original, null, copias);
            foreach (var par in copias.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (FieldInfo campo in par.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object valor = campo.GetValue(par.Key);
                    campo.SetValue(par.Value, valor is Object o && copias.TryGetValue(o, out Object c) ? c : valor);
                }
            }
            copia.transform.position = position;
            return copia;
        }

        static GameObject Copiar(GameObject original, Transform padre, Dictionary<Object, Object> copias)
        {
            var copia = new GameObject(original.name) { layer = original.layer, activo = original.activo };
            copias[original] = copia;
            copias[original.transform] = copia.transform;
            copia.transform.SetParent(padre);
            copia.transform.posicionLocal = original.transform.posicionLocal;
            copia.transform.anguloLocal = original.transform.anguloLocal;
            copia.transform.localScale = original.transform.localScale;
            foreach (Component componente in original.componentes.Where(c => !(c is Transform)))
            {
                copias[componente] = copia.AgregarComponente(componente.GetType());
            }
            foreach (Transform hijo in original.transform.hijos.ToList())
            {
                Copiar(hijo.gameObject, copia.transform, copias);
            }
            return copia;
        }

        /// <summary>Takes the object and its children out of the scene t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // The argument is cast to GameObject, so passing a component throws
            // InvalidCastException; Unity would remove just that component.
            Motor.destrucciones.Add(((GameObject)obj, Motor.tiempo + t));
        }
    }

    public class GameObject : Object
    {
        internal bool activo = true;
        internal bool destruido;
        internal List<Component> componentes = new List<Component>();
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Motor.objetos.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && !destruido && (transform.padre == null || transform.padre.gameObject.activeInHierarchy);

        public void SetActive(bool valor)
        {
            if (valor != activo)
            {
                activo = valor;
                Motor.Mostrar((valor ? "+ " : "- ") + name);
            }
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AgregarComponente(typeof(T));
        }

        internal Component AgregarComponente(Type tipo)
        {
            // Unity calls Awake inside AddComponent on an active object; here Awake waits for the
            // next frame.
            var componente = (Component)Activator.CreateInstance(tipo);
            componente.gameObject = this;
            if (componente is Transform nuevo)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                componentes.Remove(transform);
                transform = nuevo;
            }
            componentes.Add(componente);
            return componente;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, iniciado;

        public static void print(object mensaje)
        {
            Console.Error.WriteLine(mensaje);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Motor.llamadas.Add(new Motor.Llamada { dueno = this, metodo = methodName, cuando = Motor.tiempo + time, cada = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Motor.llamadas.RemoveAll(l => l.dueno == this && l.metodo == methodName);
        }

        /// <summary>
        /// Unlike Unity, this returns nothing. A yield started from Update resumes later in that
        /// same frame, because due calls run after Update, whereas Unity resumes it in a later
        /// frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var llamada = new Motor.Llamada { dueno = this, rutina = routine };
            Motor.llamadas.Add(llamada);
            Motor.Seguir(llamada);
        }
    }

    public class WaitForSeconds
    {
        internal float segundos;

        public WaitForSeconds(float seconds)
        {
            segundos = seconds;
        }
    }

    /// <summary>
    /// The host part that Unity itself does: the scene's objects, the frame loop in simulated time,
    /// keys, and the screen. Not Unity API: escena and the tests call it.
    /// </summary>
    public static class Motor
    {
        internal class Llamada
        {
            public MonoBehaviour dueno;
            public string metodo;
            public IEnumerator rutina;
            public double cuando;
            public float cada;
        }

        public const float Cuadro = 1 / 30f;
        const double Fijo = 0.02;
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<Llamada> llamadas = new List<Llamada>();
        internal static List<(GameObject objeto, double cuando)> destrucciones = new List<(GameObject, double)>();
        internal static List<Action> siguienteCuadro = new List<Action>();
        internal static List<string> capas = new List<string> { "Default" };
        internal static double tiempo, tiempoFijo;
        internal static float delta = Cuadro;
        internal static string tecla;
        static string teclaPendiente;

        /// <summary>N seconds of simulated time pass, in frames of 1/30 s.</summary>
        public static void Avanzar(float segundos)
        {
            for (int i = 0; i < Math.Round(segundos / Cuadro); i++)
            {
                Avanzar();
            }
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PulsarTecla(string nombre)
        {
            teclaPendiente = nombre.ToLowerInvariant();
        }

        /// <summary>Registers a layer name and gives its number.</summary>
        public static int Capa(string nombre)
        {
            if (!capas.Contains(nombre))
            {
                capas.Add(nombre);
            }
            return capas.IndexOf(nombre);
        }

        /// <summary>Empties the scene and starts simulated time again.</summary>
        public static void Limpiar()
        {
            objetos.Clear();
            llamadas.Clear();
            destrucciones.Clear();
            siguienteCuadro.Clear();
            capas.RemoveRange(1, capas.Count - 1);
            tiempo = tiempoFijo = 0;
            tecla = teclaPendiente = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instancia = null;
        }

        internal static void Mostrar(string linea)
        {
            Console.WriteLine(linea);
        }

        static void Avanzar()
        {
            tiempo += Cuadro;
            tecla = teclaPendiente;
            teclaPendiente = null;
            List<Action> acciones = siguienteCuadro.ToList();
            siguienteCuadro.Clear();
            acciones.ForEach(accion => accion());

            List<MonoBehaviour> scripts = objetos.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.despierto))
            {
                script.despierto = true;
                Llamar(script, "Awake", false);
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled && !s.iniciado))
            {
                script.iniciado = true;
                Llamar(script, "Start", false);
            }
            delta = (float)Fijo;
            for (; tiempoFijo + Fijo <= tiempo + 1e-9; tiempoFijo += Fijo)
            {
                Cada(scripts, "FixedUpdate");
            }
            delta = Cuadro;
            Cada(scripts, "Update");

            foreach (Llamada llamada in llamadas.Where(l => l.cuando <= tiempo + 1e-9).OrderBy(l => l.cuando).ToList())
            {
                if (!llamadas.Contains(llamada))
                {
                    continue;
                }
                if (llamada.rutina != null)
                {
                    Seguir(llamada);
                    continue;
                }
                if (llamada.cada > 0)
                {
                    llamada.cuando += llamada.cada;
                }
                else
                {
                    llamadas.Remove(llamada);
                }
                Llamar(llamada.dueno, llamada.metodo, true);
            }

            foreach (var destruccion in destrucciones.Where(d => d.cuando <= tiempo + 1e-9).ToList())
            {
                destrucciones.Remove(destruccion);
                Destruir(destruccion.objeto);
            }
            tecla = null;
        }

        static void Cada(List<MonoBehaviour> scripts, string metodo)
        {
            foreach (MonoBehaviour script in scripts.Where(s => s.iniciado && s.enabled && s.gameObject.activeInHierarchy))
            {
                Llamar(script, metodo, false);
            }
        }

        internal static void Seguir(Llamada llamada)
        {
            if (llamada.rutina.MoveNext())
            {
                llamada.cuando = tiempo + (llamada.rutina.Current is WaitForSeconds espera ? espera.segundos : 0);
            }
            else
            {
                llamadas.Remove(llamada);
            }
        }

        static void Destruir(GameObject objeto)
        {
            objeto.destruido = true;
            objetos.Remove(objeto);
            llamadas.RemoveAll(l => l.dueno.gameObject == objeto);
            objeto.transform.padre?.hijos.Remove(objeto.transform);
            objeto.transform.hijos.ToList().ForEach(hijo => Destruir(hijo.gameObject));
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity does.</summary>
        static void Llamar(MonoBehaviour script, string metodo, bool obligatorio)
        {
            MethodInfo info = script.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            if (info == null)
            {
                if (obligatorio)
                {
                    Console.Error.WriteLine("Trying to Invoke method: " + script.GetType().Name + "." + metodo + " couldn't be called.");
                }
                return;
            }
            try
            {
                info.Invoke(script, null);
            }
            catch (TargetInvocationException error)
            {
                Console.Error.WriteLine(error.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        internal Transform padre;
        internal List<Transform> hijos = new List<Transform>();
        internal Vector3 posicionLocal;
        internal float anguloLocal;
        public Vector3 localScale = new Vector3(1, 1, 1);

        float anguloMundo => (padre == null ? 0 : padre.anguloMundo) + anguloLocal;
        Vector3 escalaMundo => padre == null ? localScale : Escalar(padre.escalaMundo, localScale);

        public Vector3 position
        {
            get { return padre == null ? posicionLocal : padre.TransformPoint(posicionLocal); }
            set
            {
                if (padre == null)
                {
                    posicionLocal = value;
                }
                else
                {
                    Vector3 local = Girar(value - padre.position, -padre.anguloMundo);
                    Vector3 escala = padre.escalaMundo;
                    posicionLocal = new Vector3(local.x / escala.x, local.y / escala.y, local.z / escala.z);
                }
            }
        }

        public Vector3 right => Girar(new Vector3(1, 0, 0), anguloMundo);

        public Vector3 TransformPoint(Vector3 punto)
        {
            return position + Girar(Escalar(punto, escalaMundo), anguloMundo);
        }

        public void Translate(Vector3 traslado)
        {
            position = position + Girar(traslado, anguloMundo);
        }

        public void Rotate(Vector3 eulers)
        {
            // Only the z angle is kept. Rotations about x and y are ignored.
            anguloLocal += eulers.z;
        }

        /// <summary>Keeps the world position and angle.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 mundo = position;
            float angulo = anguloMundo;
            padre?.hijos.Remove(this);
            padre = parent;
            padre?.hijos.Add(this);
            position = mundo;
            anguloLocal = angulo - (padre == null ? 0 : padre.anguloMundo);
        }

        static Vector3 Escalar(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Girar(Vector3 v, float grados)
        {
            double r = grados * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>The point relative to the rect; the camera is ignored.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The rect's size, pivot, rotation and scale are ignored too, and the result is always
            // true.
            localPoint = (Vector3)screenPoint - rect.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This is always null, whereas Unity returns the camera tagged MainCamera.
        /// </summary>
        public static Camera main => null;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Clamp(value, min, max);
        }
    }

    public static class Random
    {
        static readonly System.Random azar = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max)
        {
            return azar.Next(min, max);
        }

        /// <summary>The maximum is included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * azar.Next(0x1000001) / 0x1000000;
        }
    }

    public static class Time
    {
        public static float time => (float)Motor.tiempo;
        public static float deltaTime => Motor.delta;
    }

    public static class Input
    {
        public static bool GetKeyDown(string name)
        {
            // An unknown key name gives false here, whereas Unity throws. PulsarTecla lowercases
            // the name, so only lowercase names match.
            return Motor.tecla == name;
        }
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Where(Motor.capas.Contains).Aggregate(0, (mascara, capa) => mascara | 1 << Motor.capas.IndexOf(capa));
        }
    }

    /// <summary>A box, centred on its transform.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// In Unity, Collider2D has no size and cannot be added itself. Here every collider is an
        /// axis-aligned box that ignores its transform's rotation and scale.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public struct Ray2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box on an active object of a masked layer; a ray that starts inside a box hits it at 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var golpe = new RaycastHit2D { distance = distance };
            float largo = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (Collider2D caja in Motor.objetos.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.componentes.OfType<Collider2D>()).Where(c => c.enabled))
            {
                Vector2 centro = caja.transform.position;
                float entrada = 0, salida = golpe.distance;
                if (Eje(origin.x, direction.x / largo, centro.x, caja.size.x, ref entrada, ref salida)
                    && Eje(origin.y, direction.y / largo, centro.y, caja.size.y, ref entrada, ref salida)
                    && (golpe.collider == null || entrada < golpe.distance))
                {
                    golpe.collider = caja;
                    golpe.distance = entrada;
                }
            }
            return golpe;
        }

        static bool Eje(float origen, float direccion, float centro, float tamano, ref float entrada, ref float salida)
        {
            float menor = centro - tamano / 2, mayor = centro + tamano / 2;
            if (Math.Abs(direccion) < 1e-9)
            {
                return origen >= menor && origen <= mayor;
            }
            float a = (menor - origen) / direccion, b = (mayor - origen) / direccion;
            entrada = Math.Max(entrada, Math.Min(a, b));
            salida = Math.Min(salida, Math.Max(a, b));
            return entrada <= salida;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// This is writable here, whereas Unity's AudioClip.length is read-only.
        /// </summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;

        public void Play()
        {
            Motor.Mostrar("♪ " + clip?.name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Motor.Mostrar("* " + gameObject.name);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Motor.Mostrar("* " + gameObject.name + " " + name);
        }
    }

    public class Sprite : Object
    {
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opciones = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // System.Text.Json also writes public properties, which Unity's JsonUtility skips.
            return JsonSerializer.Serialize(obj, obj.GetType(), opciones);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, opciones);
        }
    }

    /// <summary>Kept in one file in the working directory, so that a save outlives the run.</summary>
    public static class PlayerPrefs
    {
        const string Archivo = "PlayerPrefs.json";

        static Dictionary<string, string> Leer()
        {
            return File.Exists(Archivo) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Archivo)) : new Dictionary<string, string>();
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> valores = Leer();
            valores[key] = value;
            File.WriteAllText(Archivo, JsonSerializer.Serialize(valores));
        }

        public static string GetString(string key)
        {
            return Leer().TryGetValue(key, out string valor) ? valor : "";
        }

        public static void DeleteAll()
        {
            File.Delete(Archivo);
        }
    }
}
