/// <summary>
/// Plain data holder for one unlock icon, with an id, an unlock id, a title, and a level. Each is a
/// private field behind a read/write property.
/// </summary>
public class IconDto {
	#region serialize
	private int id;
    private int unlock_id;
    private string title;
    private int level;
	#endregion serialize

	#region getSetter
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
	public int UnlockId {
		get {
			return this.unlock_id;
		}
		set {
			this.unlock_id = value;
		}
	}
	public string Title {
		get {
			return this.title;
		}
		set {
			this.title = value;
		}
	}
	public int Level {
		get {
			return this.level;
		}
		set {
			this.level = value;
		}
	}
	#endregion getSetter
}
