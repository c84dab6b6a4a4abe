// Stand-in for SimpleJSON, which no package registry serves: the members that splControl calls,
// handing the parsing to System.Text.Json. A key that the text leaves out reads as "".
using System.Text.Json.Nodes;

namespace SimpleJSON;

public static class JSON
{
    public static JSONNode Parse(string text) => new JSONNode(JsonNode.Parse(text));
}

public class JSONNode
{
    protected readonly JsonNode node;
    public JSONNode(JsonNode node) => this.node = node;
    public JSONNode this[string key] => new JSONNode(node?[key]);
    public string Value => node?.ToString() ?? "";
    public JSONArray AsArray => new JSONArray(node);
}

public class JSONArray : JSONNode
{
    public JSONArray(JsonNode node) : base(node) { }
    public IEnumerable<JSONNode> Childs => node.AsArray().Select(child => new JSONNode(child));
}
