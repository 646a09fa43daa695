/*
 * Maps a row of the permission table to typed fields for UserPower. load copies each column the
 * base class allows from the current DataRow and trims the name. UserHavePower only tests whether
 * a row was found and does not read these fields.
 */
namespace draribex.UserActor {
using System;
using System.Data;


using draribex.Public.Function;
using draribex.Public.PFW;

public class UserPowerUnit : UnitClass {
     private int theUserPowerKey = 0;
	private string theUserPowerName = "";
	private int theUserID = 0;



	#region "数据列"
    public int UserPowerKey {
		set { theUserPowerKey = value; }
		get { return theUserPowerKey; }
	}

    public string UserPowerName {
		// The name is trimmed on write and on read, so surrounding spaces never reach callers.
		set { theUserPowerName = value.Trim(); }
		get { return theUserPowerName.Trim(); }
	}


    public int UserID {
		set { theUserID =  value; }
		get { return  theUserID; }
	}


	#endregion



	public sealed override void load() {
		if (isRowCanLoad()) { 
			// A column is copied only when isCanLoad allows it. The others keep their defaults of
			// 0 or empty text.
			if (isCanLoad("UserPowerKey")) {		theUserPowerKey = ((int)(DataRow["UserPowerKey"])); }
			if (isCanLoad("UserPowerName")) {		theUserPowerName = (((string)(DataRow["UserPowerName"])).Trim()); }
			if (isCanLoad("UserID")) {		theUserID = ((int)(DataRow["UserID"])); }
		}
	}

     public override void initPriKey() {

	}

	public sealed override void insert() {
		if (isRowCanInsert())	{
               initPriKey();
		}
	}

	public sealed override void update() {
		if (isRowCanUpdate())	{
			DataRow.BeginEdit();
			
			DataRow.EndEdit();
		}
	}
}
}
