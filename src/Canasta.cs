/*
 * Moves a basket up and down to follow a dragged pointer at x 2, and passes points from caught
 * items on to the minigame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Canasta : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public RectTransform canvasRectTransform;
    public Minijuego00 Minijuego00Script;
    Vector3 PosicionFiltrada;

    public void OnDrag(PointerEventData eventData)
    {
        // Only the previous position is clamped here; the pointer-driven move below can leave y
        // beyond ±5 until the next drag event or drag end.
        transform.position = new Vector3(0, Mathf.Clamp(transform.position.y, -5, 5), 0);


        Vector2 posicion;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRectTransform, eventData.position, Camera.main, out posicion);
        PosicionFiltrada = canvasRectTransform.TransformPoint(posicion);

        transform.position = new Vector3(2, PosicionFiltrada.y, 0);
    }


    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = new Vector3(2, Mathf.Clamp(transform.position.y, -5, 5), 0);
    }

    public void Punto(int Valor)
    {
        Minijuego00Script.Punto(Valor);
    }
}
