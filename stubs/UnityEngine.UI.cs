// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the UI classes and pointer interfaces
// that src/ uses, as plain data. The host's click and drag commands call the handlers.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
    }
}

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, pressedColor;
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f) };
        public Image image => GetComponent<Image>();
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// Empty here; Unity's Button invokes its onClick event on a click while it is active and
        /// interactable.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field here; Unity's Slider clamps value between its min and max and raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class InputField : Selectable
    {
        public Graphic placeholder;
    }

    public class GridLayoutGroup : UIBehaviour { }
}
