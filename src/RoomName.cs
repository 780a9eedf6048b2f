/// <summary>
/// Caches localized room names for the Room enum. Init reads each name from a per-language text
/// file, keyed by the enum member's name, and reloads only when nothing is cached or the language
/// changed. ToString, which needs Init to have run first, returns the cached name, or an empty
/// string for Max.
/// </summary>
public class RoomName
{
	private static Globals.Language lang;
	private static string[] namStr;

	public enum Room
	{
		BritishMuseum = 0,
		BritishMuseumXray,
		Rainsuit,
		ArcheologicCampDay,
		ArcheologicCampNight,
		UndergroundRoom,
		Tomb,
		MeetingRoom,
		LouvreYard,
		Police1000kgInside,
		ElyseePalace01,
		ElyseePalace02,
		BiblicalSchoolYard,
		FatherHenrisOffice,
		ArcheologicCampDay_02,
		UndergroundRoom_02,
		Tomb_02,
		MeetingRoom_02,
		SecretAirfield,
		PlaneInside,
		PortSaidShop,
		MorenosLab,
		Max
	};

	public static void Init()
	{
		if( namStr != null && Globals.language == lang ) {
			return;
		}
		TextReader reader = new TextReader("Text/room_"+Globals.language,"\t",true);
		namStr = new string[(int)Room.Max];
		for( int i = 0; i < (int)Room.Max; ++i ) {
			namStr[i] = reader.Get(""+(Room)i);
		}
		lang = Globals.language;
	}

	public static string ToString(RoomName.Room id) {
		if( id == Room.Max ) {
			return "";
		}
		return namStr[(int)id];
	}
}
