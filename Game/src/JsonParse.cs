using LitJson;

/// <summary>
/// Turns a JSON text into an object of the given type: fields are matched by name.
/// </summary>
public class JsonParse
{
	public T Parse<T>(string json)
	{
		return JsonMapper.ToObject<T>(json);
	}
}
