/*
 * Handles a web user's login against the user table and keeps the login state in a Sign chosen by
 * configuration. DBWebUserLogin checks credentials through User, writes userLogin, userName,
 * userID and signTime into a SignObject, and saves it with the configured timeout. Later calls
 * reread that sign to decide whether someone is logged in and who. The class also covers
 * registration, password change, reset by code, switching a master admin into another account and
 * back, and caching permission checks per session through UserPower. User and UserPower build
 * parameterized queries and expose the loaded row as UserUnit or UserPowerUnit.
 */
namespace draribex.UserActor {
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	using draribex.Public.PFW;
	using draribex.Public.Function;
	using draribex.Public.Config;
	using draribex.Public.ClientDB;

	public interface IWebUserLogin {
		bool Login(string nName, string nPassword);

		void Logout();
		
		bool IsLogined();

		void SaveToSign();

		void getSign();

	}



	/// <summary>
	/// One instance serves one page and shares a single User object across calls. The account
	/// methods reload that object before use and leave it holding the last row loaded.
	/// </summary>
	public class DBWebUserLogin {

	protected System.Web.UI.Page thePage;
	protected Sign theSign;
	private User theUser = new User();
	private CFunction theCFunction  = new CFunction();

	private ActorConfig theActorConfig = new ActorConfig();

	/// <summary>
	/// Names and values written through setApplicationSession by this instance. Logout empties this
	/// table, but the entries stay in the session itself.
	/// </summary>
	private Hashtable ApplicationSession = new Hashtable();
	// 权限检查缓存在Session中的名称，退出时清除
	private static Hashtable PowerSessionNames = Hashtable.Synchronized(new Hashtable());

    private DBAgent theDBAgent = new DBAgent();
    public DBAgent DBAgent {
        get {
		 return theDBAgent;
		 }
        set{ theDBAgent = value; }
    }

    private string thesignName = "UserInfo";
    /// <summary>
    /// Setting this after construction does not reach theSign, because Init copied the name into
    /// SignName.
    /// </summary>
    public string signName {
        get {
		 return thesignName.Trim();
		 }
        set{ thesignName = value.Trim(); }
    }

	protected  SignObject  theSignObject = new SignObject();


	/// <summary>
	/// Sign lifetime in minutes, read from signtimeout in Init. Zero means the store's own choice:
	/// a 100-year cookie, or the session's current timeout.
	/// </summary>
	public int  TimeMinute = 0;

	public DBWebUserLogin(System.Web.UI.Page nPage) {
		Init(nPage);
	}

	protected void Init(System.Web.UI.Page nPage) {
		thePage = nPage;
		ActorConfig tActorConfig = new ActorConfig();
		// Matching ignores case, and any value other than cookiessign selects the session store.
		string signtype = tActorConfig.getSignType().ToLower();

		switch(signtype) {
			case "cookiessign":
			     theSign = new CookiesSign(thePage);
			     break;
			default:
			     theSign = new SessionSign(thePage);
			     break;
		}

		theSign.SignName = thesignName;
		TimeMinute = tActorConfig.getSignTimeOut();
	}


	/// <summary>
	/// Returns the user ID for an account in state 0, and the negated UserStat for a matching
	/// account in another state (state 2 gives -2). It returns -1 when the name and password match
	/// no row. LoadUser encrypts the password before comparing.
	/// </summary>
	public int TestLogin(string nName, string nPassword) {
		int retInt = -1;

		theUser.DBAgent = DBAgent;
		theUser.LoadUser(nName, nPassword);

		// isEmpty here means no row matched both name and encrypted password.
		if (!theUser.isEmpty()) {

			// 用户可用状态
			if (theUser.Unit.UserStat == 0) {

				// 设置登录信息
				retInt = theUser.Unit.UserID;

			} else {
				retInt = -theUser.Unit.UserStat;
			}

		}

		return retInt;

	}


	#region 通用操作

	/// <summary>
	/// Only a non-negative result rewrites the sign, so a failed attempt leaves an existing login
	/// untouched.
	/// </summary>
	public int Login(string nName, string nPassword) {
		int retInt = TestLogin(nName, nPassword);
		if (retInt >= 0) {

			// 重新设置Sign
			ReSetSign(nName, retInt);
		    return retInt;

		} else {
		    return retInt;
		}
	}


	/// <summary>
	/// Chooses the message from the User last loaded, so call it after Login or TestLogin.
	/// </summary>
	public string getUserLoginStatMessags() {
		return (theUser.getUserLoginStatMessags());
	}


     /// <summary>
     /// Creates an account in the configured default state and returns that state. A non-zero
     /// result means TestLogin will refuse this account until its state becomes 0.
     /// </summary>
     public int NewUser(string nName, string nPassword, string nUserEmail) {
          

          theUser.DBAgent = DBAgent;
          theUser.loadNull();
          theUser.beginAdd();
   
        theUser.Unit.UserName = nName;
		// The UserPassword setter stores the encrypted form, not this text.
		theUser.Unit.UserPassword = nPassword;
		theUser.Unit.UserEmail = nUserEmail;
           theUser.Unit.UserStat = Convert.ToInt32(theActorConfig.getDefaultUserStat());
		
		// insert draws a new UserID from the sequence and copies the fields into the new row
		// before save.
		theUser.Unit.insert();
		theUser.endAdd();
		
		theUser.save();

		return theUser.Unit.UserStat;

	}


	public bool CheckHaveUserName(string nName) {
		bool retb = false;

		theUser.DBAgent = DBAgent;
        theUser.LoadUser(nName);

		if (!theUser.isEmpty()) {

			retb = true;

		}
		return retb;
	}


	/// <summary>
	/// Loads by name only, without checking the old password. ChangePassword also clears any
	/// pending reset code.
	/// </summary>
	public void EditPassword(string nName, string nNewdPassword) {

        theUser.DBAgent = DBAgent;
		theUser.LoadUser(nName);

		theUser.Unit.UserPassword = nNewdPassword;

		theUser.Unit.ChangePassword();

		theUser.save();

	}


	/// <summary>
	/// Removes the sign and this instance's session record. It also removes from the session every
	/// permission cache name recorded by any instance, because PowerSessionNames is static.
	/// </summary>
	public void Logout() {
		theSign.ClearSign();

		// The keys are copied first because the table is changed inside the loop.
		foreach (object key in new ArrayList(ApplicationSession.Keys)) {

			ApplicationSession[key] = null;
		}

		ApplicationSession.Clear();

		foreach (object key in new ArrayList(PowerSessionNames.Keys)) {
			thePage.Session.Remove((string)key);
		}

	}


	/// <summary>
	/// When both name and email match, stores a new code from RandCode(50) with the current time.
	/// The shared User is returned either way, so callers check isEmpty before reading the code.
	/// </summary>
	public User InitUserPassword(string nName, string nUserEmail) {
		theUser.DBAgent = DBAgent;
		theUser.LoadUserEmail(nName, nUserEmail);
		User tu = theUser;

		if (!theUser.isEmpty()) {

			theUser.Unit.GetPasswordCode = theCFunction.RandCode(50);
			theUser.Unit.GetPasswordCodeDate = DateTime.Now;
			theUser.Unit.update();
			theUser.save();
		}
		return tu;

	}

	/// <summary>
	/// Valid only when the ID and code match a row and the code is at most three days old.
	/// </summary>
	public bool InitUserPasswordIsValid(int nID, string nGetPasswordCode) {
		bool b = false;
		theUser.DBAgent = DBAgent;
		theUser.LoadUserID(nID, nGetPasswordCode);

		if (!theUser.isEmpty()) {

			// For example, a code issued 3.5 days ago gives TotalDays 3.5, and the method returns
			// false.
			if ((DateTime.Now-theUser.Unit.GetPasswordCodeDate).TotalDays<=3) {


				b =  true;
			}

		}
		return b;
	}

	/// <summary>
	/// Matches on ID and name only; InitUserPasswordIsValid checks the reset code. ChangePassword
	/// clears that code once the new password is written.
	/// </summary>
	public bool InitUserPasswordChangePassword(int nID, string nName, string NewPassword) {
		bool b = false;
		theUser.DBAgent = DBAgent;
		theUser.LoadUserNameUserID(nID, nName);

		if (!theUser.isEmpty()) {
            
                theUser.Unit.UserPassword = NewPassword;

                theUser.Unit.ChangePassword();

                theUser.save();

                b =  true;
		}
		return b;
	}

	#endregion


	#region 数据

	/// <summary>
	/// Reloads using the ID from the sign. Without a usable sign that ID is -1.
	/// </summary>
	public User getUser() {
		theUser.DBAgent = DBAgent;
		theUser.LoadUserID(this.getLoginUserID());
		return theUser;
	}
	/// <summary>
	/// Returns whatever row the last account method loaded, without a new query.
	/// </summary>
	public User getCurrentUser() {
		return theUser;
	}

	#endregion

	#region Sign


	/// <summary>
	/// Starts from an empty object, so earlier values, including master-admin keys, do not carry
	/// over.
	/// </summary>
	protected void ReSetSign(string nName, int nID) {

		theSign.ClearSign();

		theSignObject.Clear();

		setSignValue("userLogin", "true");

		setSignValue("userName", nName);

		setSignValue("userID", nID.ToString());

		setSignValue("signTime", System.DateTime.Now.ToString());

		SaveToSign();

	}

	/// <summary>
	/// Copies the current userName and userID under admin keys, then overwrites them with the
	/// target account. The sign must hold the admin's own login before this call.
	/// </summary>
	public void SetMasterAdminChangeUser(string nName, int nID) {

		// Reads the current sign so the copies below hold the logged-in admin.
		getSign();

		setSignValue("userNameMasterAdmin", theSignObject.getValue("userName"));
		setSignValue("userIDMasterAdmin", theSignObject.getValue("userID"));
		setSignValue("MasterAdminLogin", "true");

		setSignValue("userLogin", "true");
		setSignValue("userName", nName);
		setSignValue("userID", nID.ToString());
		setSignValue("signTime", System.DateTime.Now.ToString());

		SaveToSign();
	
	}


	/// <summary>
	/// Restores the saved admin name and ID and drops the three admin keys. Without an earlier
	/// switch, userName and userID become empty, and getLoginUserID then gives -1.
	/// </summary>
	public void ReturnUserToMasterAdmin() {
		getSign();

		setSignValue("userLogin", "true");
		setSignValue("userName", theSignObject.getValue("userNameMasterAdmin"));
		setSignValue("userID", theSignObject.getValue("userIDMasterAdmin"));
		setSignValue("signTime", System.DateTime.Now.ToString());

		theSignObject.clearValue("userNameMasterAdmin");
		theSignObject.clearValue("userIDMasterAdmin");
		theSignObject.clearValue("MasterAdminLogin");
		
		SaveToSign();
	}

	/// <summary>
	/// Rereads the stored sign on each call and compares against the exact text "true".
	/// </summary>
	public bool IsLogined() {
		bool retb = false;

		getSign();
		if (theSignObject.getValue("userLogin") == "true") {
			retb = true;
		}

		return retb;

	}


	/// <summary>
	/// While logged in, this refreshes signTime and the stored expiry on each call. It also drops
	/// any master-admin keys, because ReSetSign starts from an empty object.
	/// </summary>
	public bool IsLoginAndReSetSign() {
		bool retBool = false;

		if (IsLogined()) {
			ReSetSign(getLoginUserName(), getLoginUserID());
			retBool = true;
		}
		return retBool;

	}


	public bool IsLoginAndReSetSignInTime() {
		// 实现用户两小时重新设置时间
		bool retBool = false;

		if (IsLogined()) {

			// An empty or unparsable signTime counts as now, so no reset follows. The time is
			// written and parsed with the current culture's format.
			string tempStr = getSignTime();
			DateTime tTime = DateTime.Now;
			if (tempStr != "") {
				try {					tTime = Convert.ToDateTime(tempStr); 				} catch {}
			}
			TimeSpan ts = DateTime.Now-tTime;
			// For example, a sign written at 10:00 is reset by a call at 12:00 or later, but not
			// by one at 11:59.
			if (ts.TotalMinutes>=120) {
				ReSetSign(getLoginUserName(), getLoginUserID());
			}
			retBool = true;
		}
		return retBool;

	}

	/// <summary>
	/// Replaces theSignObject with a fresh read, so changes not yet saved through SaveToSign are
	/// lost.
	/// </summary>
	public void getSign() {
		theSignObject=theSign.getSign();
	}
	/// <summary>
	/// Writes the whole object, using TimeMinute from configuration.
	/// </summary>
	public void SaveToSign() {
		theSign.setSign(TimeMinute, theSignObject);
	}
	protected void setSignValue(String nname, String nvalue) {
		theSignObject.setValue(nname, nvalue);
	}

	public string getLoginUserName() {
		// Each getLogin call rereads the store and replaces theSignObject, with the same loss of
		// unsaved changes.
		theSignObject=theSign.getSign();
		return theSignObject.getValue("userName");
	}

	/// <summary>
	/// A missing or non-numeric userID gives -1. Empty text makes Convert.ToInt32 throw, and the
	/// catch turns that into -1.
	/// </summary>
	public int getLoginUserID() {
		theSignObject=theSign.getSign();
		string tID = theSignObject.getValue("userID");
		try {
			return Convert.ToInt32(tID);
		} catch {
			return -1;
		}
	}
	public string getSignTime() {
		theSignObject=theSign.getSign();
		return theSignObject.getValue("signTime");
	}

	/// <summary>
	/// Writes the value into the session and keeps the same name in this instance's
	/// ApplicationSession table.
	/// </summary>
	public void setApplicationSession(string nName, string nValue) {
		if (thePage.Session[nName] == null) {
			thePage.Session.Add(nName, nValue);
		} else {
			thePage.Session[nName] = nValue;
		}

		if (ApplicationSession[nName] == null) {
			ApplicationSession.Add(nName, thePage.Session[nName]);
		} else {
			ApplicationSession[nName] = thePage.Session[nName];
		}
	}

	public string getApplicationSession(string nName) {
		if (thePage.Session[nName] != null) {
			return (thePage.Session[nName]).ToString();
		} else {
			return "";
		}
	}


	/// <summary>
	/// Caches a permission result in the session under nSessionName. The first call queries
	/// UserPower for the logged-in user and stores the permission name on success, or "" when no
	/// row matches. Later calls only compare the stored text. For example, a stored "" checked
	/// against "edit" returns false without a new query, until Logout removes the entry.
	/// </summary>
	public bool UserHavePower(string nSessionName, string nUserPowerName) {
		bool retb = false;
		// The name is recorded before the check so that Logout can remove this cache entry.
		PowerSessionNames[nSessionName] = nSessionName;
		if (thePage.Session[nSessionName] == null) {
			UserPower up = new UserPower();
			up.DBAgent = theDBAgent;
			up.LoadUserPowerName(nUserPowerName, getLoginUserID());

			if (!up.isEmpty()) {
				retb = true;
				setApplicationSession(nSessionName, nUserPowerName);
			} else {
				setApplicationSession(nSessionName, "");
			}
			// Closes the query whether or not a row was found.
			up.close();

		} else if (getApplicationSession(nSessionName) == nUserPowerName) {
			retb = true;
		}
		return retb;
	}


	/// <summary>
	/// Reads the sign afresh. This is true after SetMasterAdminChangeUser, until
	/// ReturnUserToMasterAdmin or any ReSetSign.
	/// </summary>
	public bool isMasterAdminLogin() {
		theSignObject=theSign.getSign();

		if (theSignObject.getValue("MasterAdminLogin") == "true") {
			return true;
		} else {
			return false;
		}

	}
	#endregion
}




	/// <summary>
	/// Row access for the user table. Each Load method closes the previous result, sets
	/// parameterized SQL and refreshes, and Unit exposes the current row as a UserUnit.
	/// </summary>
	public class User : FullControl {
			private string[] UserLoginStatMessags;

		  private CFunction theCFunction = new CFunction();


          public User() {
			PKey = "UserID";
			TableName = "draribex_User";
               singleData= newObject();
			haveCacheObject = false;


               // Entries 0 to 3 follow the UserStat values, and entry 4 is used when no row was
               // found.
               UserLoginStatMessags = new string[5];
			UserLoginStatMessags[0] = "正常登录";
			UserLoginStatMessags[1] = "用户名审核中";
			UserLoginStatMessags[2] = "用户名被锁定";
			UserLoginStatMessags[3] = "用户名未经过邮件激活";
			UserLoginStatMessags[4] = "用户名或者密码错";

		  }
	   public void LoadUser(string nUserName) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserName=@UserName";
          initCommand();
		     addParameter(nUserName, "@UserName");
		     refresh();


	   }

	   public void LoadUser(string nUserName, string nUserPassword) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserName=@UserName and UserPassword=@UserPassword";
          initCommand();
		     addParameter(nUserName, "@UserName");
		     // The plain password goes through the same EncryptPassword that UserUnit uses for
		     // storing, so the query compares stored text with stored text.
		     addParameter(Unit.EncryptPassword(nUserPassword), "@UserPassword");
		     refresh();


	   }

	   public void LoadUserEmail(string nUserName, string nUserEmail) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserName=@UserName and UserEmail=@UserEmail";
          initCommand();
		     addParameter(nUserName, "@UserName");
		     addParameter(nUserEmail, "@UserEmail");
		     refresh();


	   }


	   public void LoadUserID(int nUserID) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserID=@UserID ";
          initCommand();
		     addParameter(nUserID, "@UserID");
		     refresh();


	   }

	   public void LoadUserID(int nUserID, string nGetPasswordCode) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserID=@UserID and GetPasswordCode=@GetPasswordCode";
          initCommand();
		     addParameter(nUserID, "@UserID");
		     addParameter(nGetPasswordCode, "@GetPasswordCode");
		     refresh();


	   }

	   public void LoadUserNameUserID(int nUserID, string nUserName) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserID=@UserID and UserName=@UserName";
          initCommand();
		     addParameter(nUserID, "@UserID");
		     addParameter(nUserName, "@UserName");
		     refresh();


	   }

	   public void LoadAllOrder() {
		     close();

               SQLText = "select * from  " + TableName ; 
          // Orders the rows by UserID, highest first.
          SQLText = SQLText + "   order by UserID desc";


          initCommand();
		     refresh();
	   }


	   public UserUnit Unit {
		     get { return (UserUnit)singleData;}
	   }

         protected override UnitClass newObject() {
              return new UserUnit();
         }


		 /// <summary>
		 /// With no row this returns entry 4. Otherwise UserStat indexes the table, so state 2
		 /// returns entry 2.
		 /// </summary>
		 public string getUserLoginStatMessags() {
			 if (isEmpty()) {
				 return UserLoginStatMessags[4];
			 } else {
				 return UserLoginStatMessags[Unit.UserStat];
			 }
		 }


  
    }



	/// <summary>
	/// Looks up one permission row by name and user. The caller uses isEmpty to tell whether the
	/// user holds that permission.
	/// </summary>
	public class UserPower : FullControl {
          public UserPower() {
			PKey = "UserID";
			TableName = "draribex_User_Power";
               singleData= newObject();
			haveCacheObject = false;
		  }


	    public void LoadUserPowerName(string nUserPowerName, int nUserID) {
		     close();

               SQLText = "select * from  " + TableName + "   where UserPowerName=@UserPowerName and UserID=@UserID";
          initCommand();
		     addParameter(nUserPowerName, "@UserPowerName");
		     addParameter(nUserID, "@UserID");
		     refresh();


	   }

	   public UserPowerUnit Unit {
		     get { return (UserPowerUnit)singleData;}
	   }

         protected override UnitClass newObject() {
              return new UserPowerUnit();
         }
 

    }

	



}
