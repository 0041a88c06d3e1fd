/*
 * Data holder for a mission with id, koin amount, status and text fields; the constructor does not
 * set noti, so it stays 0.
 */
using UnityEngine;

public class Mission{
	
	public int id;
	public int koin;
	public string title;
	public string msg;
	public string action;
	public int noti;
	
	public int status;
	
	public Mission (int id, int koin, int status, string title, string msg, string action)
	{
		this.id = id;
		this.koin = koin;
		this.status = status;
		this.title = title;
		this.msg = msg;
		this.action = action;
	}
}
