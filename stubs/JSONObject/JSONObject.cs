// Stand-in for the JSONObject package (Defective Studios): a JSON tree read and written with System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    private enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    private Type m_type = Type.NULL;
    private List<string> m_keys;    // object member names, in step with list
    private string m_number;        // a number's JSON text, as read

    /// <summary>The value of a string node (null for other nodes).</summary>
    public string str;
    /// <summary>The value of a bool node (false for other nodes).</summary>
    public bool b;
    /// <summary>The elements of an array node, or the member values of an object node.</summary>
    public List<JSONObject> list;

    /// <summary>An empty, null-typed object; AddField turns it into a JSON object.</summary>
    public JSONObject()
    {
    }

    /// <summary>
    /// Parses the whole JSON text (maxDepth and storeExcessLevels are not applied). Text that does
    /// not parse gives a null-typed object; strict refuses comments and trailing commas.
    /// </summary>
    public JSONObject(string json, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        if (string.IsNullOrEmpty(json))
            return;
        JsonDocumentOptions options = new JsonDocumentOptions
        {
            AllowTrailingCommas = !strict,
            CommentHandling = strict ? JsonCommentHandling.Disallow : JsonCommentHandling.Skip,
        };
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json, options))
            {
                Read(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            // Not JSON: stays a null-typed object.
        }
    }

    private void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String:
                m_type = Type.STRING;
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                m_type = Type.NUMBER;
                m_number = e.GetRawText();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                m_type = Type.BOOL;
                b = e.ValueKind == JsonValueKind.True;
                break;
            case JsonValueKind.Array:
                m_type = Type.ARRAY;
                list = new List<JSONObject>();
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(Child(item));
                break;
            case JsonValueKind.Object:
                m_type = Type.OBJECT;
                list = new List<JSONObject>();
                m_keys = new List<string>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    m_keys.Add(p.Name);
                    list.Add(Child(p.Value));
                }
                break;
        }
    }

    private static JSONObject Child(JsonElement e)
    {
        JSONObject child = new JSONObject();
        child.Read(e);
        return child;
    }

    public bool HasField(string name)
    {
        return GetField(name) != null;
    }

    /// <summary>The first member of that name, or null (also for a node that is not an object).</summary>
    public JSONObject GetField(string name)
    {
        if (m_type != Type.OBJECT)
            return null;
        int index = m_keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    /// <summary>Adds a string member (null gives a JSON null); a node that is not an object becomes an empty object first.</summary>
    public void AddField(string name, string val)
    {
        JSONObject value = new JSONObject();
        if (val != null)
        {
            value.m_type = Type.STRING;
            value.str = val;
        }
        if (m_type != Type.OBJECT)
        {
            m_type = Type.OBJECT;
            m_keys = new List<string>();
            list = new List<JSONObject>();
            str = null;
            b = false;
            m_number = null;
        }
        m_keys.Add(name);
        list.Add(value);
    }

    /// <summary>The node as compact JSON text.</summary>
    public override string ToString()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
            {
                Write(writer);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private void Write(Utf8JsonWriter writer)
    {
        switch (m_type)
        {
            case Type.NULL:
                writer.WriteNullValue();
                break;
            case Type.STRING:
                writer.WriteStringValue(str);
                break;
            case Type.NUMBER:
                writer.WriteRawValue(m_number);
                break;
            case Type.BOOL:
                writer.WriteBooleanValue(b);
                break;
            case Type.ARRAY:
                writer.WriteStartArray();
                foreach (JSONObject item in list)
                    item.Write(writer);
                writer.WriteEndArray();
                break;
            case Type.OBJECT:
                writer.WriteStartObject();
                for (int i = 0; i < list.Count; i++)
                {
                    writer.WritePropertyName(m_keys[i]);
                    list[i].Write(writer);
                }
                writer.WriteEndObject();
                break;
        }
    }
}
