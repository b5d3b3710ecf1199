/*
 * Spawns floating number texts and symbol icons on a shared canvas, at the spot where a world
 * position appears through a given camera. Start publishes the component through the static
 * instance and switches the canvas to world-space rendering, so the spawn methods are meant to be
 * used after it has run. Each spawn method maps the world point to viewport coordinates and
 * rescales that to an offset from the canvas centre. It then instantiates the prefab picked by its
 * enum argument and parents it under the canvas, keeping that offset as its local position. Number
 * prefabs get their text through the FloatDemage on their first child, whose Anim_Destory later
 * removes the whole spawned object.
 */
using UnityEngine;

public class FloatCanvas : MonoBehaviour
{
    /// <summary>
    /// Selects the prefab in CreateSymbol: Also uses preAlsoSymbol, Questionmark uses
    /// preQuestionmarkSymbol and Skull uses preSkullSymnol.
    /// </summary>
    public enum SymbolType
    {
        Also, Questionmark, Skull
    }
    /// <summary>
    /// Colour choice for CreateSFloatNumber, CreateMFloatNumber and CreateLFloatNumber; the method
    /// called fixes which prefab set is used, and this value picks the colour within that set.
    /// </summary>
    public enum NumberType
    {
        White, Green, Red, Yellow, Purple
    }
    /// <summary>
    /// Combined set and colour choice for CreateFloatNumber. None spawns nothing; every other value
    /// names one S-, M- or L-prefixed prefab field followed by its colour, so SRed spawns
    /// preSRedNumber and LPurple spawns preLPurpleNumber.
    /// </summary>
    public enum NumberTypeX
    {
        None, SWhite, SGreen, SRed, SYellow, SPurple,
        MWhite, MGreen, MRed, MYellow, MPurple,
        LWhite,LGreen, LRed, LYellow, LPurple
    }
    /// <summary>
    /// Assigned in Start and null until then, so a caller reaching it from Awake, or from a Start
    /// that happens to run first, gets null.
    /// </summary>
    public static FloatCanvas instance;

    /// <summary>
    /// Number prefabs are instantiated whole and need a FloatDemage on their first child, on an
    /// object that also carries a Text; this is the L-prefixed set used by CreateLFloatNumber and
    /// by the L values of NumberTypeX.
    /// </summary>
    public GameObject preLGreenNumber;
    public GameObject preLWhiteNumber;
    public GameObject preLRedNumber;
    public GameObject preLYellowNumber;
    public GameObject preLPurpleNumber;

    /// <summary>
    /// M-prefixed set, used by CreateMFloatNumber and by the M values of NumberTypeX.
    /// </summary>
    public GameObject preMGreenNumber;
    public GameObject preMWhiteNumber;
    public GameObject preMRedNumber;
    public GameObject preMYellowNumber;
    public GameObject preMPurpleNumber;

    /// <summary>
    /// S-prefixed set, used by CreateSFloatNumber and by the S values of NumberTypeX.
    /// </summary>
    public GameObject preSGreenNumber;
    public GameObject preSWhiteNumber;
    public GameObject preSRedNumber;
    public GameObject preSYellowNumber;
    public GameObject preSPurpleNumber;
    /// <summary>
    /// Symbol prefabs are only instantiated and parented; no text is set and no child is looked up.
    /// </summary>
    public GameObject preAlsoSymbol;
    public GameObject preQuestionmarkSymbol;
    public GameObject preSkullSymnol;

    /// <summary>
    /// Camera whose view decides where a world point lands on the canvas; a point on the left edge
    /// of its view maps to an x of minus half the canvas width.
    /// </summary>
    public Camera floatCamera;
    /// <summary>
    /// Parent of every spawned object; its RectTransform sizeDelta scales viewport coordinates into
    /// local offsets.
    /// </summary>
    public Canvas floatCanvas;


    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Overwrites whatever render mode the scene set, so the canvas rect and every offset
        // placed in it follow the canvas transform in the world.
        floatCanvas.renderMode = RenderMode.WorldSpace;
    }

    /// <summary>
    /// Spawns one number prefab chosen by typeX at the canvas spot matching world point obj and
    /// shows str on it; the S, M and L methods below do the same with a fixed prefab set.
    /// </summary>
    public void CreateFloatNumber(string str, Vector3 obj, NumberTypeX typeX)
    {
        // obj.transform의 local좌표를 게임화면 viewport의 좌표로 변환
        RectTransform myCanvas = floatCanvas.GetComponent<RectTransform>();
        // Viewport x and y run from 0 to 1 across the camera view and fall outside that range for
        // off-screen points; the Vector2 conversion drops the depth in z. Example: with sizeDelta
        // (1920, 1080) and viewPoint (0.75, 0.5), newPosition is (0.75*1920 - 960, 0.5*1080 - 540)
        // = (480, 0). Viewport (0, 0) gives (-960, -540).
        Vector2 viewPoint = floatCamera.WorldToViewportPoint(obj);

        // viewport의 좌표로 게임 화면에서 사용할 수 있게 변환한 결과를 
        // newPosition에 저장
        // viewPoint * UI 캔버스 스케일 = 캔버스 내에서의 해당 위치
        // - (myCanvas.sizeDelta / 2)는 RectTransform의 위치가 중앙인 것을 고려한 결과
        Vector2 newPosition = new Vector2(viewPoint.x * myCanvas.sizeDelta.x - myCanvas.sizeDelta.x * 0.5f, viewPoint.y * myCanvas.sizeDelta.y - myCanvas.sizeDelta.y * 0.5f);
        // None, and any integer cast in from outside the enum, matches no case, so nothing is
        // spawned and str is ignored.
        switch (typeX)
        {
            case NumberTypeX.None:
                break;
            case NumberTypeX.SWhite:
                {
                    // Created with no parent, so newPosition, widened to a Vector3 with z 0, is at
                    // first its world position.
                    GameObject Float = Instantiate(preSWhiteNumber, newPosition, Quaternion.identity);
                    // Text goes to the first child's FloatDemage; the prefab must have that child
                    // and component, or this line throws after the copy already exists.
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    // With worldPositionStays false, the local values are kept, so newPosition
                    // becomes the offset from the canvas pivot and the prefab's scale becomes
                    // relative to the canvas. With true, the object would instead keep newPosition
                    // as a world position.
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.SGreen:
                {
                    GameObject Float = Instantiate(preSGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.SRed:
                {
                    GameObject Float = Instantiate(preSRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.SYellow:
                {
                    GameObject Float = Instantiate(preSYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.SPurple:
                {
                    GameObject Float = Instantiate(preSPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.MWhite:
                {
                    GameObject Float = Instantiate(preMWhiteNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.MGreen:
                {
                    GameObject Float = Instantiate(preMGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.MRed:
                {
                    GameObject Float = Instantiate(preMRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.MYellow:
                {
                    GameObject Float = Instantiate(preMYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.MPurple:
                {
                    GameObject Float = Instantiate(preMPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.LWhite:
                {
                    GameObject Float = Instantiate(preLWhiteNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.LGreen:
                {
                    GameObject Float = Instantiate(preLGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.LRed:
                {
                    GameObject Float = Instantiate(preLRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.LYellow:
                {
                    GameObject Float = Instantiate(preLYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberTypeX.LPurple:
                {
                    GameObject Float = Instantiate(preLPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
        }
    }
    /// <summary>
    /// Same placement as CreateFloatNumber but always from the S-prefixed prefabs, with type
    /// picking the colour; for example, Red here spawns the same prefab as CreateFloatNumber with
    /// SRed.
    /// </summary>
    public void CreateSFloatNumber(string str, Vector3 obj, NumberType type)
    {
        // obj.transform의 local좌표를 게임화면 viewport의 좌표로 변환
        RectTransform myCanvas = floatCanvas.GetComponent<RectTransform>();
        Vector2 viewPoint = floatCamera.WorldToViewportPoint(obj);

        // viewport의 좌표로 게임 화면에서 사용할 수 있게 변환한 결과를 
        // newPosition에 저장
        // viewPoint * UI 캔버스 스케일 = 캔버스 내에서의 해당 위치
        // - (myCanvas.sizeDelta / 2)는 RectTransform의 위치가 중앙인 것을 고려한 결과
        Vector2 newPosition = new Vector2(viewPoint.x * myCanvas.sizeDelta.x - myCanvas.sizeDelta.x * 0.5f, viewPoint.y * myCanvas.sizeDelta.y - myCanvas.sizeDelta.y * 0.5f);
        switch (type)
        {
            case NumberType.White:
                {
                    GameObject Float = Instantiate(preSWhiteNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Green:
                {
                    GameObject Float = Instantiate(preSGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Red:
                {
                    GameObject Float = Instantiate(preSRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Yellow:
                {
                    GameObject Float = Instantiate(preSYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Purple:
                {
                    GameObject Float = Instantiate(preSPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
        }
    }
    /// <summary>
    /// L-prefixed counterpart of CreateSFloatNumber: White here matches CreateFloatNumber with
    /// LWhite.
    /// </summary>
    public void CreateLFloatNumber(string str, Vector3 obj, NumberType type)
    {
        // obj.transform의 local좌표를 게임화면 viewport의 좌표로 변환
        RectTransform myCanvas = floatCanvas.GetComponent<RectTransform>();
        Vector2 viewPoint = floatCamera.WorldToViewportPoint(obj);

        // viewport의 좌표로 게임 화면에서 사용할 수 있게 변환한 결과를 
        // newPosition에 저장
        // viewPoint * UI 캔버스 스케일 = 캔버스 내에서의 해당 위치
        // - (myCanvas.sizeDelta / 2)는 RectTransform의 위치가 중앙인 것을 고려한 결과
        Vector2 newPosition = new Vector2(viewPoint.x * myCanvas.sizeDelta.x - myCanvas.sizeDelta.x * 0.5f, viewPoint.y * myCanvas.sizeDelta.y - myCanvas.sizeDelta.y * 0.5f);
        switch (type)
        {
            case NumberType.White:
                {
                    GameObject Float = Instantiate(preLWhiteNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Green:
                {
                    GameObject Float = Instantiate(preLGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Red:
                {
                    GameObject Float = Instantiate(preLRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Yellow:
                {
                    GameObject Float = Instantiate(preLYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Purple:
                {
                    GameObject Float = Instantiate(preLPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
        }
    }
    /// <summary>
    /// M-prefixed counterpart of CreateSFloatNumber: Yellow here matches CreateFloatNumber with
    /// MYellow.
    /// </summary>
    public void CreateMFloatNumber(string str, Vector3 obj, NumberType type)
    {
        // obj.transform의 local좌표를 게임화면 viewport의 좌표로 변환
        RectTransform myCanvas = floatCanvas.GetComponent<RectTransform>();
        Vector2 viewPoint = floatCamera.WorldToViewportPoint(obj);

        // viewport의 좌표로 게임 화면에서 사용할 수 있게 변환한 결과를 
        // newPosition에 저장
        // viewPoint * UI 캔버스 스케일 = 캔버스 내에서의 해당 위치
        // - (myCanvas.sizeDelta / 2)는 RectTransform의 위치가 중앙인 것을 고려한 결과
        Vector2 newPosition = new Vector2(viewPoint.x * myCanvas.sizeDelta.x - myCanvas.sizeDelta.x * 0.5f, viewPoint.y * myCanvas.sizeDelta.y - myCanvas.sizeDelta.y * 0.5f);
        switch (type)
        {
            case NumberType.White:
                {
                    GameObject Float = Instantiate(preMWhiteNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Green:
                {
                    GameObject Float = Instantiate(preMGreenNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Red:
                {
                    GameObject Float = Instantiate(preMRedNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Yellow:
                {
                    GameObject Float = Instantiate(preMYellowNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case NumberType.Purple:
                {
                    GameObject Float = Instantiate(preMPurpleNumber, newPosition, Quaternion.identity);
                    Float.transform.GetChild(0).GetComponent<FloatDemage>().SetText(str);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
        }
    }
    /// <summary>
    /// Places a symbol at the canvas spot for obj in the same way as the number methods, but takes
    /// no text because symbol prefabs are only instantiated and parented.
    /// </summary>
    public void CreateSymbol(Vector3 obj,SymbolType type)
    {
        // obj.transform의 local좌표를 게임화면 viewport의 좌표로 변환
        RectTransform myCanvas = floatCanvas.GetComponent<RectTransform>();
        Vector2 viewPoint = floatCamera.WorldToViewportPoint(obj);

        // viewport의 좌표로 게임 화면에서 사용할 수 있게 변환한 결과를 
        // newPosition에 저장
        // viewPoint * UI 캔버스 스케일 = 캔버스 내에서의 해당 위치
        // - (myCanvas.sizeDelta / 2)는 RectTransform의 위치가 중앙인 것을 고려한 결과
        Vector2 newPosition = new Vector2(viewPoint.x * myCanvas.sizeDelta.x - myCanvas.sizeDelta.x * 0.5f, viewPoint.y * myCanvas.sizeDelta.y - myCanvas.sizeDelta.y * 0.5f);
        switch (type)
        {
            case SymbolType.Also:
                {
                    GameObject Float = Instantiate(preAlsoSymbol, newPosition, Quaternion.identity);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case SymbolType.Questionmark:
                {
                    GameObject Float = Instantiate(preQuestionmarkSymbol, newPosition, Quaternion.identity);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
            case SymbolType.Skull:
                {
                    GameObject Float = Instantiate(preSkullSymnol, newPosition, Quaternion.identity);
                    Float.transform.SetParent(floatCanvas.transform, false);
                    break;
                }
        }
    }
}
