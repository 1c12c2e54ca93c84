/*
 * Serializable record of a user's name, password, connection flag and database id.
 */
using System;

[Serializable]
public class base_user
{
	public string name;

	public string pass;

	public bool connected;

	public int dbID;
}
