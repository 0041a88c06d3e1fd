// Part of the game server stand-in: tables, seats and who sits where.
using System;
using System.Collections.Generic;
using System.Linq;
using bem.proto;
using Action = System.Action;

namespace StandIn
{
	public partial class GameServer
	{
		void LeaveAll(Account a)
		{
		}
	}
}
