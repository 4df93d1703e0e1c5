/// <summary>
/// One row of the title table (titledef.json): the title's id, texts, image name, the job that
/// may wear it, its type with the level inside that type, and its sort priority. The strings
/// start empty, so a blank row compares as a title of no known type.
/// </summary>
public class TitleDef
{
	public int id;
	public string name = string.Empty;
	public string getWay = string.Empty;
	public string descrption = string.Empty;
	public string time = string.Empty;
	public string picName = string.Empty;
	public int job;
	public string type = string.Empty;
	public int typeLevel;
	public int priority;
}
