/*
 * Registration panel that, on start, puts fixed sample text into the name field's placeholder and
 * the ID label. It holds surname and given-name string arrays; the register handler body is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;

public class RegisterPanel : MonoBehaviour
{
    public InputField nameField;
    public Text idField;
    public string[] fristNames = new string[]
    {
        "赵","钱","孙","李","周","吴"
    };
    public string[] lastNames = new string[]
    {

    };
    void Start()
    {
        nameField.placeholder.GetComponent<Text>().text = "赵C";
        idField.text = "1234567890";
    }
    void Update()
    {

    }

    public void OnRegisterClick()
    {

    }
}
