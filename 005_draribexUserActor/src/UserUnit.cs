/*
 * Maps a user row to typed fields and writes them back, keeping passwords only in encrypted form.
 * Setting UserPassword runs EncryptPassword, which hashes the text with CFunction.Md5 and encrypts
 * the hash with one of ten keys chosen from that hash. load copies the stored text unchanged.
 * insert takes a new UserID from SequenceNO, update writes email, reset code, its date and state,
 * and ChangePassword writes the password and clears the reset code.
 */
namespace draribex.UserActor {
using System;
using System.Data;
using draribex.Public.Function;
using draribex.Public.PFW;

public class UserUnit : UnitClass {
     private int theUserID = 0;
	private string theUserName = "";
	private string theUserEmail = "";
	private string theUserPassword = "";
	private string theGetPasswordCode = "";
	/// <summary>
	/// A new user's registration time defaults to when this object was created, and insert writes
	/// it.
	/// </summary>
	private DateTime theRegDate = DateTime.Now;
	private int theUserStat = 0;

	private CFunction theCFunction = new CFunction();
	private EncryptDecryptString theEncryptDecryptString = new EncryptDecryptString();
     /// <summary>
     /// Keys for the second encryption step; getHashCodeInt chooses the index.
     /// </summary>
     private string[] privateCode = new string[10];
	/// <summary>
	/// Indexed by UserStat, with entries for states 0 to 3.
	/// </summary>
	private string[] theUserStatMessags;


	/// <summary>
	/// Set by load or by the reset flow. update writes it, but insert does not.
	/// </summary>
	private DateTime theGetPasswordCodeDate;


     public UserUnit() {
		privateCode[0] = "KEYPLHD0";
		privateCode[1] = "KEYPLHD1";
		privateCode[2] = "KEYPLHD2";
		privateCode[3] = "KEYPLHD3";
		privateCode[4] = "KEYPLHD4";
		privateCode[5] = "KEYPLHD5";
		privateCode[6] = "KEYPLHD6";
		privateCode[7] = "KEYPLHD7";
		privateCode[8] = "KEYPLHD8";
		privateCode[9] = "KEYPLHD9";

           theUserStatMessags = new string[4];
		theUserStatMessags[0] = "用户正常状态";
		theUserStatMessags[1] = "用户名审核中";
		theUserStatMessags[2] = "用户名被锁定";
		theUserStatMessags[3] = "用户名未经过邮件激活";
	}

	#region "数据列"

    public int UserID {
		set { theUserID = value; }
		get { return theUserID; }
	}

    public string UserName {
		set { theUserName = value.Trim(); }
		get { return theUserName.Trim(); }
	}


    public string UserEmail {
		set { theUserEmail = value.Trim(); }
		get { return theUserEmail.Trim(); }
	}

	public string UserPassword {
		// Stores the encrypted form, so reading UserPassword back gives the ciphertext, not the
		// text that was set.
		set { theUserPassword = EncryptPassword(value.Trim());}
		get { return theUserPassword.Trim(); }
	}

    public string GetPasswordCode {
		set { theGetPasswordCode = value.Trim(); }
		get { return theGetPasswordCode.Trim(); }
	}

	public DateTime RegDate {
		set { theRegDate = value; }
		get { return theRegDate; }
	}


	public DateTime GetPasswordCodeDate {
		set { theGetPasswordCodeDate = value; }
		get { return theGetPasswordCodeDate; }
	}

	public int UserStat {
		set { theUserStat = value; }
		get { return theUserStat; }
	}

	public string UserStatMessags {
		get { return (theUserStatMessags[theUserStat]); }
	}


	#endregion



     // 二次加密密码
     public string  EncryptPassword(string nPassword) {
          // Hashes the password, then encrypts the hash with the key that getHashCodeInt picks
          // from that same hash.
          return theEncryptDecryptString.Encrypt(theCFunction.Md5(nPassword),privateCode[getHashCodeInt(theCFunction.Md5(nPassword))]);
	}
	/// <summary>
	/// Sums the character codes of the digits of the absolute hash code and keeps the last digit of
	/// the sum, giving 0 to 9. For example, hash code -123 becomes "123", the codes add up to
	/// 49+50+51=150, and the result is 0.
	/// </summary>
	private int getHashCodeInt(string ncode) {
		
		string hashcodestr = Math.Abs(ncode.GetHashCode()).ToString();
		int sum=0;
		for (int i=0; i<=hashcodestr.Length-1; i++) {
			 sum += Convert.ToInt16(hashcodestr[i]);
		}
		// Every digit's code is at least 48, so the sum always has two or more digits and this
		// branch always runs.
		if (sum.ToString().Length>=2) {
			sum = Convert.ToInt16(sum.ToString().Substring(sum.ToString().Length-1,1));
		}
		return sum;
	}
	


	public sealed override void load() {
		if (isRowCanLoad()) { 
			if (isCanLoad("UserID")) {		theUserID = ((int)(DataRow["UserID"])); }
			if (isCanLoad("UserName")) {		theUserName = (((string)(DataRow["UserName"])).Trim()); }
			if (isCanLoad("UserEmail")) {		theUserEmail = (((string)(DataRow["UserEmail"])).Trim()); }
			// Reads the stored encrypted text straight into the field, bypassing the setter so it
			// is not encrypted twice.
			if (isCanLoad("UserPassword")) {		theUserPassword = (((string)(DataRow["UserPassword"])).Trim()); }
			if (isCanLoad("GetPasswordCode")) {		theGetPasswordCode = (((string)(DataRow["GetPasswordCode"])).Trim()); }
			if (isCanLoad("GetPasswordCodeDate")) {		theGetPasswordCodeDate = ((DateTime)(DataRow["GetPasswordCodeDate"])); }
			if (isCanLoad("RegDate")) {		theRegDate = ((DateTime)(DataRow["RegDate"])); }
			if (isCanLoad("UserStat")) {		theUserStat = ((int)(DataRow["UserStat"])); }
		}
	}

     /// <summary>
     /// Takes the next value of the sequence named UserID from SequenceNO.
     /// </summary>
     public override void initPriKey() {
          SequenceNO theSequenceNO = SequenceNO.getInstance(DBAgent);

          theUserID = Convert.ToInt32(theSequenceNO.getSequenceNO("UserID"));

	}

	public sealed override void insert() {
		if (isRowCanInsert())	{
               // The key is assigned before the columns are copied, so the new row receives it.
               initPriKey();
			 
			if (isCanEdit("UserID", theUserID)) { DataRow["UserID"] = theUserID; }
			if (isCanEdit("UserName", theUserName)) { DataRow["UserName"] = theUserName; }
			if (isCanEdit("UserEmail", theUserEmail)) { DataRow["UserEmail"] = theUserEmail; }
			// Writes the already encrypted password.
			if (isCanEdit("UserPassword", theUserPassword)) { DataRow["UserPassword"] = theUserPassword; }
			if (isCanEdit("UserStat", theUserStat)) { DataRow["UserStat"] = theUserStat; }
			if (isCanEdit("GetPasswordCode", theGetPasswordCode)) { DataRow["GetPasswordCode"] = theGetPasswordCode; }
			if (isCanEdit("RegDate", theRegDate)) { DataRow["RegDate"] = theRegDate; }
		}
	}

	/// <summary>
	/// update leaves name, password and RegDate unchanged; ChangePassword writes the password.
	/// </summary>
	public sealed override void update() {
		if (isRowCanUpdate())	{
			DataRow.BeginEdit();
			 
			if (isCanEdit("UserEmail", theUserEmail)) { DataRow["UserEmail"] = theUserEmail; }
			if (isCanEdit("GetPasswordCode", theGetPasswordCode)) { DataRow["GetPasswordCode"] = theGetPasswordCode; }
			if (isCanEdit("GetPasswordCodeDate", theGetPasswordCodeDate)) { DataRow["GetPasswordCodeDate"] = theGetPasswordCodeDate; }
			if (isCanEdit("UserStat", theUserStat)) { DataRow["UserStat"] = theUserStat; }
			
			DataRow.EndEdit();
		}
	}

	public void ChangePassword() {
		if (isRowCanUpdate())	{
			DataRow.BeginEdit();

			// Clearing the code means the old reset code no longer matches in LoadUserID.
			theGetPasswordCode = "";
			if (isCanEdit("GetPasswordCode", theGetPasswordCode)) { DataRow["GetPasswordCode"] = theGetPasswordCode; }
			if (isCanEdit("UserPassword", theUserPassword)) { DataRow["UserPassword"] = theUserPassword; }

			DataRow.EndEdit();
		}
	}
}
}
