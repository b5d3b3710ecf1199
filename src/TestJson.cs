/*
 * Static helpers that convert between objects and UTF-8 JSON with DataContractJsonSerializer,
 * working through a memory stream.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using UnityEngine;

public class TestJson : MonoBehaviour
{
    public static string ObjToJson(object obj)
    {
        DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
        MemoryStream ms = new MemoryStream();
        //序列化操作
        serializer.WriteObject(ms, obj);
        // Rewinds the stream and reads its whole contents before decoding.
        byte[] bytes = new byte[ms.Length];
        ms.Position = 0;
        ms.Read(bytes, 0, (int)ms.Length);
        return Encoding.UTF8.GetString(bytes);
    }

    //反序列化操作
    public static object JsonToObject(string jsonString, object obj)
    {
        // obj only supplies the runtime type: a new object is returned and obj itself is not
        // filled.
        DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
        MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
        return serializer.ReadObject(ms);
    }
}
