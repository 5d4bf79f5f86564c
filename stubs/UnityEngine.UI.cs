// Stand-in for Unity's UI and event system: only the members that the game's scripts call. A Text or
// Image whose content changes writes "[<object name>] <text or sprite name>" to standard output.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string texto;

        public string text
        {
            get { return texto; }
            set
            {
                if (value != texto)
                {
                    texto = value;
                    Motor.Mostrar("[" + gameObject.name + "] " + value);
                }
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite imagen;

        public Sprite sprite
        {
            get { return imagen; }
            set
            {
                if (value != imagen)
                {
                    imagen = value;
                    Motor.Mostrar("[" + gameObject.name + "] " + value?.name);
                }
            }
        }
    }

    public class Button : Behaviour
    {
    }

    /// <summary>value stays between 0 and maxValue, also when maxValue changes.</summary>
    public class Slider : Behaviour
    {
        float valor, maximo = 1;

        public float value
        {
            get { return valor; }
            set { valor = Mathf.Clamp(value, 0, maximo); }
        }

        public float maxValue
        {
            get { return maximo; }
            set
            {
                maximo = value;
                this.value = valor;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}
