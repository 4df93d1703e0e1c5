/// <summary>
/// Holds a set of device fields as strings, each starting empty except os, which the constructor
/// sets to "Android". Every setter ignores null or empty input, so a field that has a value can be
/// replaced only by another non-empty string and never cleared: setting mac to "" after "abc"
/// leaves "abc". Reading a field that was never set returns string.Empty rather than null.
/// </summary>
public sealed class DeviceData {
	private string 						_uid 											= string.Empty ;
	private string 						_os 											= string.Empty ;	
	private string 						_u3d_id 										= string.Empty ;	
	private string 						_mac 											= string.Empty ;	
	private string 						_device_id 										= string.Empty ;	
	private string 						_serial										 	= string.Empty ;	
	private string 						_android_id 									= string.Empty ;	
	private string 						_imsi       									= string.Empty ;	
	private string 						_aid       										= string.Empty ;

	public 		 DeviceData(){
		_os = "Android";
	}

	public string uid {
		get{ 
			return _uid;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_uid = value;
		}
	}

	public string os {
		get{ 
			return _os;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_os = value;
		}
	}

	public string u3d_id {
		get{ 
			return _u3d_id;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_u3d_id = value;
		}
	}

	public string mac {
		get{ 
			return _mac;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_mac = value;
		}
	}
												
	public string device_id {
		get{ 
			return _device_id;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_device_id = value;
		}
	}
	
	public string serial {
		get{ 
			return _serial;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_serial = value;
		}
	}	
	
	public string android_id {
		get{ 
			return _android_id;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_android_id = value;
		}
	}	
	
	public string imsi {
		get{ 
			return _imsi;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_imsi = value;
		}
	}
	
	public string aid {
		get{ 
			return _aid;
		}
		set{
			if(!string.IsNullOrEmpty(value))
				_aid = value;
		}
	}	
}
