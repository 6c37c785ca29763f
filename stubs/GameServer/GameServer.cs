// Stands in for the game's server: a directory host that checks the client's version and names the
// game host, and the game host, which keeps each player (by device id) and answers from what it
// keeps: the client's switches, a notice pushed at login, uploaded scores ranked into the top list,
// the player's place and the winner list, the rank match's settings, the raid's schedule and who has
// run it, and lottery chests paid from the coins the player holds. Both listen on 127.0.0.1; the
// game host on a port of its own that the directory host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		public const int MSG_SERVER_INFO = 1001;
		public const int MSG_LOGIN = 1002;
		public const int MSG_PROMOTE = 1003;
		public const int MSG_UPLOAD_SCORE = 5002;
		public const int MSG_TOP_LIST = 5003;
		public const int MSG_CHEST_INFO = 5004;
		public const int MSG_OPEN_CHEST = 5005;
		public const int MSG_RANK_INFO = 5007;
		public const int MSG_CLIENT_SWITCH = 5008;
		public const int MSG_START_RAID = 5009;
		public const int MSG_RAID_INFO = 5014;
		public const int MSG_WINNER_LIST = 5015;

		public const uint CODE_OK = 1;
		public const uint CODE_OLD_VERSION = 1002;
		public const uint CODE_BETTER_SCORE_EXIST = 2;
		public const uint CODE_FEW_COINS = 1003;
		public const uint CODE_RAID_OPEN = 1007;
		public const uint CODE_RAID_START = 1008;
		public const uint CODE_RAID_DONE = 1009;

		/// <summary>The key set of uploads (the client's IEMKeysManager.GetKeys(23692)).</summary>
		public const int UPLOAD_KEYS = 23692;

		public class Player
		{
			public string Name = string.Empty;
			public string Mobile = string.Empty;
			public uint BestScore;
			public long ScoreOrder;
			public long RaidCycle = -1;
			public int ChestsOpened;
		}

		public class Raid
		{
			public int MapId;
			public int KindId;
			public int CarId;
		}

		public class Prize
		{
			public uint ItemType;
			public uint Count;
			public string Desc;
			public int Weight;
		}

		// What the server keeps; a host or a test may change it before clients come.
		public byte[] MinVersion = { 0, 0, 0, 0 };
		public string WebSite = string.Empty;
		/// <summary>
		/// The client's switches: the rank match open, the service code on the About page, and the
		/// purchase points ordered without the confirmation page.
		/// </summary>
		public bool OpenRankMatch = true;
		public string ServiceCode = "SP-0000";
		public int[] NoConfirmPurchases = { };
		public uint RankMapId = 1001;
		public uint RankKindId = 1;
		public uint RankCarId = 12001;
		public uint RankLaps = 2;
		public string RankTitle = "Rank match";
		/// <summary>The rank race's time limit in hundredths of a second.</summary>
		public uint RankRaceTime = 18000;
		public int TopListLength = 30;
		public string[] WinnerAwards = { "50 gems", "30 gems", "10 gems" };
		public Raid[] Raids = { new Raid { MapId = 1001, KindId = 1, CarId = 12001 }, new Raid { MapId = 1002, KindId = 1, CarId = 12003 } };
		/// <summary>Each raid cycle: RaidWaitSeconds of countdown, then RaidOpenSeconds open.</summary>
		public int RaidWaitSeconds = 600;
		public int RaidOpenSeconds = 600;
		public uint ChestCost = 20000;
		public Prize[] Prizes =
		{
			new Prize { ItemType = 10005, Count = 30000, Desc = "30000 gold", Weight = 2 },
			new Prize { ItemType = 10006, Count = 10, Desc = "10 gems", Weight = 1 },
			new Prize { ItemType = 10001, Count = 3, Desc = "3 x prop 1", Weight = 3 },
			new Prize { ItemType = 10002, Count = 3, Desc = "3 x prop 2", Weight = 3 },
			new Prize { ItemType = 10003, Count = 3, Desc = "3 x prop 3", Weight = 3 },
			new Prize { ItemType = 10004, Count = 3, Desc = "3 x prop 4", Weight = 3 },
		};
		/// <summary>A notice pushed to each player at login; none when Content is empty.</summary>
		public string NoticeTitle = "News";
		public string NoticeContent = "The rank match is open: race for the top of the list.";
		public string NoticeLink = string.Empty;

		public Dictionary<string, Player> Players = new Dictionary<string, Player>();

		public int DirHostPort { get; private set; }
		public int GameHostPort { get; private set; }

		private readonly object mLock = new object();
		private readonly Random mRandom = new Random();
		private readonly DateTime mStartTime = DateTime.UtcNow;
		private long mScoreOrder;
		private TcpListener mDirHost;
		private TcpListener mGameHost;
		private readonly List<TcpClient> mClients = new List<TcpClient>();

		public void Start(int port)
		{
			mDirHost = new TcpListener(IPAddress.Loopback, port);
			mDirHost.Start();
			DirHostPort = ((IPEndPoint)mDirHost.LocalEndpoint).Port;
			mGameHost = new TcpListener(IPAddress.Loopback, 0);
			mGameHost.Start();
			GameHostPort = ((IPEndPoint)mGameHost.LocalEndpoint).Port;
			StartThread(delegate { Accept(mDirHost, false); });
			StartThread(delegate { Accept(mGameHost, true); });
		}

		public void Stop()
		{
			mDirHost.Stop();
			mGameHost.Stop();
			lock (mClients)
			{
				foreach (TcpClient client in mClients)
				{
					client.Close();
				}
				mClients.Clear();
			}
		}

		private static void StartThread(ThreadStart run)
		{
			Thread thread = new Thread(run);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Accept(TcpListener listener, bool gameHost)
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					lock (mClients)
					{
						mClients.Add(client);
					}
					StartThread(delegate { Serve(client, gameHost); });
				}
			}
			catch (Exception)
			{
				// Stopped.
			}
		}

		private void Serve(TcpClient client, bool gameHost)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					BinaryReader reader = new BinaryReader(stream);
					Player player = null;
					Frame request;
					while ((request = Frame.Read(reader)) != null)
					{
						List<Frame> replies = new List<Frame>();
						lock (mLock)
						{
							if (!gameHost)
							{
								replies.Add(ServerInfo(request.Body));
							}
							else if (request.MsgId == MSG_LOGIN)
							{
								player = Login(request.Body.ReadString(), replies);
							}
							else
							{
								replies.Add(Answer(request, player ?? GetPlayer(string.Empty)));
							}
						}
						foreach (Frame reply in replies.Where(r => r != null))
						{
							byte[] bytes = reply.Bytes();
							stream.Write(bytes, 0, bytes.Length);
						}
					}
				}
			}
			catch (Exception)
			{
				// The client hung up, or the server stopped.
			}
			lock (mClients)
			{
				mClients.Remove(client);
			}
		}

		/// <summary>The directory host: a client older than MinVersion is told to update.</summary>
		private Frame ServerInfo(BinaryReader body)
		{
			byte[] version = body.ReadBytes(4);
			bool old = false;
			for (int i = 0; i < 4; i++)
			{
				if (version[i] != MinVersion[i])
				{
					old = version[i] < MinVersion[i];
					break;
				}
			}
			Frame reply = Frame.Reply(MSG_SERVER_INFO, old ? CODE_OLD_VERSION : CODE_OK);
			reply.Writer.Write(0);
			reply.Writer.Write("127.0.0.1:" + GameHostPort);
			reply.Writer.Write(WebSite);
			return reply;
		}

		private Player GetPlayer(string deviceId)
		{
			Player player;
			if (!Players.TryGetValue(deviceId, out player))
			{
				player = new Player();
				Players[deviceId] = player;
			}
			return player;
		}

		private Player Login(string deviceId, List<Frame> replies)
		{
			if (NoticeContent.Length > 0)
			{
				Frame notice = Frame.Reply(MSG_PROMOTE, CODE_OK);
				notice.Writer.Write((byte)1);
				notice.Writer.Write((byte)(NoticeLink.Length > 0 ? 2 : 1));
				notice.Writer.Write(NoticeTitle);
				notice.Writer.Write(NoticeContent);
				notice.Writer.Write(NoticeLink);
				replies.Add(notice);
			}
			return GetPlayer(deviceId);
		}

		private Frame Answer(Frame request, Player player)
		{
			switch (request.MsgId)
			{
			case MSG_CLIENT_SWITCH: return ClientSwitch();
			case MSG_UPLOAD_SCORE: return UploadScore(request.Body, player);
			case MSG_TOP_LIST: return TopList(player);
			case MSG_RANK_INFO: return RankInfo();
			case MSG_WINNER_LIST: return WinnerList();
			case MSG_CHEST_INFO: return ChestInfo();
			case MSG_OPEN_CHEST: return OpenChest(request.Body.ReadUInt32(), player);
			case MSG_RAID_INFO: return RaidState(player, false);
			case MSG_START_RAID: return RaidState(player, true);
			}
			return null;
		}

		/// <summary>The keys of a set, by the rule the client's IEMKeysManager uses.</summary>
		public static byte[] Keys(int id)
		{
			byte[] keys = new byte[16];
			uint seed = (uint)id;
			for (int i = 0; i < keys.Length; i++)
			{
				seed = seed * 1103515245u + 12345u;
				keys[i] = (byte)(seed >> 16);
			}
			return keys;
		}

		private Frame ClientSwitch()
		{
			Frame reply = Frame.Reply(MSG_CLIENT_SWITCH, CODE_OK);
			reply.Writer.Write(OpenRankMatch);
			reply.Writer.Write(ServiceCode);
			reply.Writer.Write(NoConfirmPurchases.Length);
			foreach (int purchase in NoConfirmPurchases)
			{
				reply.Writer.Write(purchase);
			}
			return reply;
		}

		private Frame UploadScore(BinaryReader body, Player player)
		{
			byte[] data = body.ReadBytes(body.ReadInt32());
			byte[] keys = Keys(UPLOAD_KEYS);
			for (int i = 0; i < data.Length; i++)
			{
				data[i] ^= keys[i % keys.Length];
			}
			BinaryReader fields = new BinaryReader(new MemoryStream(data));
			string name = fields.ReadString();
			string mobile = fields.ReadString();
			uint score = fields.ReadUInt32();
			if (score <= player.BestScore)
			{
				Frame kept = Frame.Reply(MSG_UPLOAD_SCORE, CODE_BETTER_SCORE_EXIST);
				kept.Writer.Write(player.BestScore);
				return kept;
			}
			player.Name = name;
			player.Mobile = mobile;
			player.BestScore = score;
			player.ScoreOrder = ++mScoreOrder;
			return Frame.Reply(MSG_UPLOAD_SCORE, CODE_OK);
		}

		/// <summary>Players with a score, best first; of equal scores the earlier upload first.</summary>
		public List<Player> Ranked()
		{
			return Players.Values.Where(p => p.BestScore > 0).OrderByDescending(p => p.BestScore).ThenBy(p => p.ScoreOrder).ToList();
		}

		private Frame TopList(Player player)
		{
			List<Player> ranked = Ranked();
			Frame reply = Frame.Reply(MSG_TOP_LIST, CODE_OK);
			reply.Writer.Write((uint)(ranked.IndexOf(player) + 1));
			reply.Writer.Write(player.BestScore);
			reply.Writer.Write(player.Name);
			reply.Writer.Write(player.Mobile);
			reply.Writer.Write(RankRaceTime);
			int count = Math.Min(TopListLength, ranked.Count);
			reply.Writer.Write(count);
			for (int i = 0; i < count; i++)
			{
				reply.Writer.Write((uint)(i + 1));
				reply.Writer.Write(ranked[i].Name);
				reply.Writer.Write(ranked[i].BestScore);
			}
			return reply;
		}

		private Frame RankInfo()
		{
			Frame reply = Frame.Reply(MSG_RANK_INFO, CODE_OK);
			reply.Writer.Write(RankMapId);
			reply.Writer.Write(RankKindId);
			reply.Writer.Write(RankCarId);
			reply.Writer.Write(RankLaps);
			reply.Writer.Write(RankTitle);
			reply.Writer.Write(RankLaps + " laps on map " + RankMapId + " in car " + RankCarId + ", within " + RankRaceTime / 100 + " s. Each second to spare scores 1000.");
			return reply;
		}

		/// <summary>The leaders of the rank match, one award each.</summary>
		private Frame WinnerList()
		{
			List<Player> ranked = Ranked();
			int count = Math.Min(WinnerAwards.Length, ranked.Count);
			Frame reply = Frame.Reply(MSG_WINNER_LIST, CODE_OK);
			reply.Writer.Write(count == 0 ? RankTitle + ": no winners yet." : RankTitle + ": the leaders win.");
			reply.Writer.Write(count);
			for (int i = 0; i < count; i++)
			{
				reply.Writer.Write((uint)(i + 1));
				reply.Writer.Write(ranked[i].Name);
				reply.Writer.Write(ranked[i].Mobile);
				reply.Writer.Write(WinnerAwards[i]);
			}
			return reply;
		}

		private Frame ChestInfo()
		{
			Frame reply = Frame.Reply(MSG_CHEST_INFO, CODE_OK);
			reply.Writer.Write("A chest costs " + ChestCost + " gold and holds one of: " + string.Join(", ", Prizes.Select(p => p.Desc)) + ".");
			return reply;
		}

		/// <summary>Paid from the coins the player holds; the prize is drawn by weight.</summary>
		private Frame OpenChest(uint coin, Player player)
		{
			if (coin < ChestCost)
			{
				Frame refused = Frame.Reply(MSG_OPEN_CHEST, CODE_FEW_COINS);
				refused.Writer.Write(coin);
				refused.Writer.Write(0u);
				refused.Writer.Write(0u);
				refused.Writer.Write(string.Empty);
				return refused;
			}
			int draw = mRandom.Next(Prizes.Sum(p => p.Weight));
			Prize prize = Prizes.First(p => (draw -= p.Weight) < 0);
			player.ChestsOpened++;
			Frame reply = Frame.Reply(MSG_OPEN_CHEST, CODE_OK);
			reply.Writer.Write(coin - ChestCost);
			reply.Writer.Write(prize.ItemType);
			reply.Writer.Write(prize.Count);
			reply.Writer.Write(prize.Desc);
			return reply;
		}

		/// <summary>
		/// The raids follow each other from the server's start, each counting down RaidWaitSeconds
		/// (code 1) and then open for RaidOpenSeconds (code 1007) until the player starts it (1008);
		/// after that, code 1009 with the time to the next raid.
		/// </summary>
		private Frame RaidState(Player player, bool start)
		{
			double period = RaidWaitSeconds + RaidOpenSeconds;
			double time = (DateTime.UtcNow - mStartTime).TotalSeconds;
			long cycle = (long)(time / period);
			double inCycle = time - cycle * period;
			Raid raid = Raids[cycle % Raids.Length];
			uint code;
			double remain = 0;
			if (inCycle < RaidWaitSeconds)
			{
				code = CODE_OK;
				remain = RaidWaitSeconds - inCycle;
			}
			else if (player.RaidCycle == cycle)
			{
				code = CODE_RAID_DONE;
				remain = period - inCycle + RaidWaitSeconds;
			}
			else if (start)
			{
				code = CODE_RAID_START;
				player.RaidCycle = cycle;
			}
			else
			{
				code = CODE_RAID_OPEN;
			}
			Frame reply = Frame.Reply(start ? MSG_START_RAID : MSG_RAID_INFO, code);
			reply.Writer.Write(raid.MapId);
			reply.Writer.Write(raid.KindId);
			reply.Writer.Write(raid.CarId);
			reply.Writer.Write((float)remain);
			return reply;
		}
	}
}
