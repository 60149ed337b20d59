/*
 * Keeps one TCP connection to a game server and exchanges length-prefixed RPC messages over it.
 * Construction connects at once and, on success, builds the RPC layer from the two schema strings
 * at the end of the class, sends a handshake and starts an asynchronous read loop. That loop runs
 * on socket threads, cuts the byte stream into frames, decodes each one and queues the result in
 * mMessageList. Update takes results off that queue and hands them to the virtual OnRequestHandle
 * or OnResponseHandle, which subclasses override. Sending is synchronous: Send frames one request
 * with a growing session number and writes it straight to the socket.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

/// <summary>
/// Subclasses react to traffic by overriding OnRequestHandle, OnResponseHandle and OnDisconnect;
/// the base versions do nothing.
/// </summary>
public class NetBase
{
    public NetBase(string sip, int port)
    {
        // C# runs the field initializers before this body, so the socket, both buffers and both
        // schema strings already exist when Run uses them. The connect inside Run is blocking, so
        // construction waits until it succeeds or fails.
        Run(sip, port);

    }
	//async socket
	public void Run(string sip, int port)
    {

        // On iOS the address goes through CompatibilityIP.GetIpType, which supplies both the
        // address text to connect to and its address family. The IPv4 socket from the field
        // initializer is closed and replaced by one of that family, since a socket can only
        // connect to an endpoint of its own family.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string _outIP;
            AddressFamily _outType;
            CompatibilityIP.GetIpType(sip, port.ToString(), out _outIP, out _outType);
            Debug.Log(_outIP);
            mSocket.Close();
            mSocket = new Socket(_outType, SocketType.Stream, ProtocolType.Tcp);
            IPAddress ip = IPAddress.Parse(_outIP);
            try
            {
                mSocket.Connect(new IPEndPoint(ip, port));
            }
            catch (Exception e)
            {
                Util.Log("Tcp连接失败!!");
                // A failed connect returns before mRpc is built and before any receive is started,
                // so nothing is ever queued for Update.
                return;
            }
        }
        else
        {
            // On other platforms sip must be a literal IP address; IPAddress.Parse throws for a
            // host name, and that call sits outside the try.
            IPAddress ip = IPAddress.Parse(sip);
            try
            {
                mSocket.Connect(new IPEndPoint(ip, port));
            }
            catch (Exception e)
            {
                Util.Log("Tcp连接失败!!");
                return;
            }
        }


        // Incoming frames are decoded against s2c, with its .package type as the message header;
        // attaching c2s adds the protocols the client sends through Send.
        mRpc = SpRpc.Create(s2c, "package");
        mRpc.Attach(c2s);

        // The handshake goes out before the first BeginReceive, so it is the first request and
        // carries session 1.
        Send("handshake", null);

        //start receiving from server
        mSocket.BeginReceive(mRecvBuffer, 0, mRecvBuffer.Length, 0,
            new System.AsyncCallback(ReadCallback), this);
    }

    /// <summary>
    /// OnDisconnect runs before the close check, so subclasses are notified even when the socket is
    /// already disconnected. The audio and vibration settings are saved only when the socket was
    /// still connected; the socket is closed either way.
    /// </summary>
    public void CloseSocket()
    {
        OnDisconnect();
       if(mSocket.Connected)
        {
            Util.Log("关闭socket");
            // The three Common flags are formatted into one string, joined by '+', and stored
            // under the key SaveSettingData.
            PlayerPrefs.SetString("SaveSettingData", String.Format("{0}+{1}+{2}", Common.musicIsOpen, Common.soundEffectIsOpen, Common.vibrateIsOpen));
        }
        mSocket.Close();

    }
    /// <summary>
    /// Socket.Connected reports the state as of the last send or receive; it does not probe the
    /// peer.
    /// </summary>
    public bool IsConnected()
    {
        return mSocket.Connected;
    }
    public virtual void OnDisconnect()
    {

    }

    //handle every message
    public void Update()
    {
        // Only one queued result is handled per call, oldest first, so a backlog of five messages
        // takes five calls to Update. Results whose Arg is null are dropped without calling a
        // handler, and ops other than request and response are ignored.
        if (mMessageList.Count > 0)
        {
            SpRpcResult result;
            // The read and the removal happen under the same lock that Recv takes to add, so the
            // socket thread cannot change the list between them.
            lock (mMessageList) { result = mMessageList[0]; mMessageList.RemoveAt(0); }

            switch (result.Op)
            {
                case SpRpcOp.SPRPC_REQUEST:
                    if (result.Arg != null)
                    {
                        Util.DumpObject(result.Arg);
                        OnRequestHandle(result.Protocol.Name, result.Arg);
                    }
                    
                    break;

                case SpRpcOp.SPRPC_RESPONSE:
                    if (result.Arg != null)
                    {
                        Util.DumpObject(result.Arg);
                        OnResponseHandle(result.Protocol.Name, result.Arg);
                    }
                    
                    break;
            };
        }
    }

    /// <summary>
    /// This runs on a socket callback thread, not on the Unity main thread. It only decodes frames
    /// and appends them to mMessageList. Update drains that list; both take its lock.
    /// </summary>
    public void Recv(System.IAsyncResult ar)
    {
        // The call returns 0 when the peer closes the connection; the read loop ends there, as
        // another receive would complete at once, again and again, until the stack overflows.
        // Once CloseSocket has run, the pending receive ends with an exception; the read loop ends
        // there instead of taking the program down from the socket's thread.
        int recvBytes;
        try { recvBytes = mSocket.EndReceive(ar); } catch (Exception) { return; }
        if (recvBytes == 0) return;

        if (recvBytes > 0)
        {
            // mRecvOffset counts the valid bytes at the front of mRecvBuffer. It already includes
            // any partial frame kept from the previous call, because that receive wrote after
            // those bytes.
            mRecvOffset += recvBytes;

            //handle messages
            int offset = 0;
            // Each frame is a two-byte big-endian length followed by that many body bytes, and the
            // loop needs at least the two length bytes. For example, bytes 0x01 0x2C give length
            // 300, so that frame takes 302 bytes.
            while (mRecvOffset - offset >= 2)
            {
                //first 2 bytes are the length
                int length =
                (mRecvBuffer[offset] << 8) |
                mRecvBuffer[offset + 1];

                // A frame must fit in the buffer together with its header, so the largest body
                // accepted is 2046 bytes. A larger frame could never be completed, so the socket
                // is closed and no further receive is started.
                if (length + 2 > mRecvBuffer.Length)
                {
                    Util.Log("Tcp message too large: " + length);
                    mSocket.Close();
                    return;
                }

                // When too few body bytes have arrived, the header is left unconsumed, and the
                // next call rereads it once more data is in.
                if (mRecvOffset - offset - 2 < length)
                {
                    //wait for the rest of the message
                    break;
                }

                offset += 2;

                //message parsing
                SpStream stm = new SpStream(mRecvBuffer, offset,
                    length, length /* buffer size */);
                // Dispatch reads the body from mRecvBuffer through the SpStream. The result is
                // queued under the lock shared with Update, so handlers never run on this thread.
                SpRpcResult result = mRpc.Dispatch(stm);
                lock (mMessageList) mMessageList.Add(result);

                offset += length;
            };

            //keep an incomplete message for the next receive
            int remaining = mRecvOffset - offset;
            // Worked case: with 10 valid bytes and one 5-byte body consumed, offset is 7, the 3
            // trailing bytes move to index 0, and mRecvOffset becomes 3. When offset is 0, nothing
            // was consumed and the bytes are already in place, so the copy is skipped.
            if (remaining > 0 && offset > 0)
            {
                System.Buffer.BlockCopy(mRecvBuffer, offset, mRecvBuffer, 0, remaining);
            }
            mRecvOffset = remaining;
        }

        //begin another receiving
        // CloseSocket may run on the main thread while this one reads; the closed socket then
        // refuses the next receive, and the read loop ends here as it does at EndReceive.
        try
        {
            // The next read appends after the kept bytes. A kept partial frame is always shorter
            // than its length plus two, which was checked to be at most 2048, so at most 2047
            // bytes are kept and the space offered is never zero.
            mSocket.BeginReceive(mRecvBuffer, mRecvOffset, mRecvBuffer.Length - mRecvOffset, 0,
                new System.AsyncCallback(ReadCallback), this);
        }
        catch (ObjectDisposedException) { }
    }

    /// <summary>
    /// Called from Update with the protocol name and decoded arguments of each SPRPC_RESPONSE
    /// result that has arguments.
    /// </summary>
    public virtual void OnResponseHandle(string sProName, SpObject args)
    {

    }

    /// <summary>
    /// Called the same way for SPRPC_REQUEST results; the protocols in s2c declare only request
    /// parts.
    /// </summary>
    public virtual void OnRequestHandle(string sProName, SpObject args)
    {

    }

    /// <summary>
    /// Every BeginReceive passes its NetBase as the state object, which routes each completion back
    /// to that instance's Recv.
    /// </summary>
    public static void ReadCallback(System.IAsyncResult ar)
    {
        NetBase tcp = (NetBase)ar.AsyncState;
        tcp.Recv(ar);
    }

    /// <summary>
    /// The params array becomes the contents of one table argument. SendGet shows the layout, a
    /// field name followed by its value.
    /// </summary>
    public void SendTable(string proto, params object[] args)
    {
        Debug.Log("发送Table==========" + proto);
        Send(proto, new SpObject(SpObject.ArgType.ARG_TABLE, args));
    }

    public void Send(string proto, SpObject args)
    {
        // Reset clears the previous request out of the shared send stream before this one is
        // written.
        mSendStream.Reset();

        // The session number rises before each request, starting from 1, and it rises even when
        // the write below fails.
        mSession++;

        Util.Log("Send Request : " + proto + ", session : " + mSession);
        if (args != null)
        {
            Util.DumpObject(args);
        }

        //packet size, will be corrected later
        mSendStream.Write((short)0);

        // After the two placeholder bytes, Request appends the encoded message, and the
        // placeholder is then overwritten with the size of what follows, big-endian. For example,
        // a 42-byte message leaves Length at 44, so bytes 0 and 1 become 0x00 and 0x2A.
        mRpc.Request(proto, args, mSession, mSendStream);
        int packetSize = mSendStream.Length - 2;
        mSendStream.Buffer[0] = (byte)((packetSize >> 8) & 0xff);
        mSendStream.Buffer[1] = (byte)(packetSize & 0xff);

        try
        {
            // A failed write is only logged; the socket is not closed and OnDisconnect is not
            // called.
            mSocket.Send(mSendStream.Buffer, mSendStream.Length, 0);
        }
        catch (Exception e)
        {
            Debug.Log("掉线");
        }

    }
    public void SendGet(string str)
    {
        // Sends the "get" request with one field, "what", set to str.
        SpObject res = new SpObject(SpObject.ArgType.ARG_TABLE, new object[] { "what", str });
        Send("get", res);
    }

    //networking

    Socket mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    /// <summary>
    /// Sets the receive buffer size, and with it the largest frame the reader accepts: 2046 body
    /// bytes plus the two length bytes.
    /// </summary>
    const int INTERNAL_BUFFER_SIZE = 2048;

    /// <summary>
    /// Number of bytes at the front of mRecvBuffer not yet consumed as whole frames; only Recv
    /// reads or changes it.
    /// </summary>
    int mRecvOffset = 0;
    /// <summary>
    /// Last session number used; Send increments it before each request.
    /// </summary>
    int mSession = 0;

    /// <summary>
    /// Reused by every Send to build one framed request.
    /// </summary>
    SpStream mSendStream = new SpStream();
    byte[] mRecvBuffer = new byte[INTERNAL_BUFFER_SIZE];

    /// <summary>
    /// Queue shared between the socket thread, which appends, and Update, which removes from the
    /// front; every change to it takes a lock on the list.
    /// </summary>
    List<SpRpcResult> mMessageList = new List<SpRpcResult>();

    /// <summary>
    /// Built in Run from s2c and c2s, and left unset when the connect fails.
    /// </summary>
    SpRpc mRpc;

    //Client to Server Message 
    string c2s = @"
.package {
	type 0 : integer
	session 1 : integer
}

	handshake 1 {
		response {
			msg 0  : string
		}
	}
	heartbeat 2 {
			request {
				msg 0  : integer
			}
            response {
				result 0 : integer
			}
		}

C2GLogin 101 {
 		request {
			user 0 : string
			name 1 : string
			sex 2 : integer
			version 3 : string
			channel 4 : string
 		}
 		response {
			result 0 : integer
 		}
	}  
C2GIMEILogin 102 {
 		request {
			imei 0 : string
			version 1 : string
			channel 2 : string
 		}
 		response {
			result 0 : integer
 		}
	}

C2GGetTaskInfo 201 {
		request {
			id 0 : integer
		}
		response {
			.TaskInfo {
					iMaxNum 0 : integer 
					Num 1 : integer
					Gold 2 : integer 
				}
			tasklist 0 : *TaskInfo
		}
	}


C2STaskReward 202 {
		request {
			taskid 0 : integer
		}
		response {
				result 0 : integer
			}
	}

C2GGetRoomPlayerNum 203 {
		request {
			id 0 : integer
		}
		response {
			num1 0 : integer
			num2 1 : integer
			num3 2 : integer
		}
	}

C2GSendNotify 204 {
		request {
			str 0 : string
		}
		response {
			result 0 : integer
		}
	}

C2GGetSignInfo 205 {
		request {
			id 0 : integer
		}
		response {
			.SignInfo {
					iDay 0 : integer 
					Gold 1 : integer 
				}
			Signlist 0 : *SignInfo
			CurDayNum 1 : integer 
			CurDay 2 : integer 
		}
	}

C2SDaySignReward 206 { 
			request {
				playerId 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SGetAlmsReward 207 { 
			request {
				playerId 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SGetOnlineReward 208 { 
			request {
				playerId 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SGetinviteCodeReward 209 {
            request {
                code 0 : string
            }
            response{
                result 0 : integer
            }
        }

C2SAddFriend 210 { 
			request {
				pid 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SAddFriendResult 211 { 
			request {
				pid 0 : integer
				result 1 : integer
			}
			response {
				result 0 : integer
			}
		}

C2GGetFriend 212 {
		response {
			.Friend {
				id 0 : integer
				user 1 : string
				name 2 : string
				gold 3 : integer
				losenum 4 : integer
				winnum 5 : integer
				coupon 6 : integer
				isonline 7 : integer
			}
			Friendlist 0 : *Friend
		}
	}

C2SFindFriend 213 { 
			request {
				pid 0 : integer
			}
			response {
				id 0 : integer
				user 1 : string
				name 2 : string
				gold 3 : integer
				losenum 4 : integer
				winnum 5 : integer
				coupon 6 : integer
			}
		}

C2SDelFriend 214 { 
			request {
				pid 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SInviteFriendRoom 215 { 
			request {
				pid 0 : integer
			}
			response {
				result 0 : integer
			}
		}


C2SAddFriendRoom 216 { 
			request {
				pid 0 : integer
				room 1 : integer
				roomlv 2 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SModfiyInfo 217 { 
			request {
				attName 0 : string
				val 1 : string
			}
			response {
				result 0 : integer
			}
		}

C2SExchangeGold 218 { 
			request {
				index 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SGetExchangeList 219 { 
			request {
				index 0 : integer
			}
			response {
				.ExchangeInfo {
					time 0 : integer 
					type 1 : integer
					val 2 : integer 
					coupon 3 : integer 
				}
				listinfo 0 : *ExchangeInfo
				maxnum  1 : integer
			}
		}



C2SGetinviteCodeReward288 288 { 
			request {
				code 0 : string
			}
			response {
				result 0 : integer
			}
		}


C2SEnterRoom 301 { 
			request {
				itype 0 : integer
			}
			response {
				result 0 : integer
			}
		}
C2SExitRoom 302 {
			request {
				itype 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SLookCards 303 {
			request {
				itype 0 : integer
			}
			response {
				cards1 0 : integer
				cards2 1 : integer
				cards3 2 : integer
			}
		}

C2SQuitCards 304 {
			request {
				id 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SChaalCards 305 {
			request {
				val 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SShowCards 306 {
			request {
				tid 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SShowCardsResult 307 {
			request {
				result 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SGetRankInfo 308 { 
			request {
				iType 0 : integer
			}
			response {
				.RankInfo {
					iNo 0 : integer 
					name 1 : string
					val 2 : integer 
				}
				iType 0 : integer
				rankinfo 1 : *RankInfo
			}
		}

C2SRoomChat 309 {
			request {
				str 0 : string
			}
			response {
				result 0 : integer
			}
		}

C2SChangeSeats 310 {
			request {
				pid 0 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SUseItem 311 {
			request {
				pos 0 : integer
				itemid 1 : integer
			}
			response {
				result 0 : integer
			}
		}

C2SCreateRoom 312 {
			request {
				name 0 : string
				pwd 1 : string
				roomlv 2 : integer
			}
			response {
				roomid 0 : integer
			}
		}
		
C2SFindRoom 313 {
			request {
				roomid 0 : integer
			}
			response {
				roomid 0 : integer
				name 1 : string
                basegold 2 : integer
			}
		}

C2SEnterPwdRoom 314 {
			request {
				roomid 0 : integer
				pwd 1 : string
			}
			response {
				result 0 : integer
			}
		}

C2SGetAllPwdRoom 315 {
			request {
				index 0 : integer
			}
			response {
				.PwdRoom {
					id 0 : integer
					name 1 : string
					basegold 2 : integer
                    roomnum 3 : integer
				}
				roomlist 0 : *PwdRoom
				maxnum  1 : integer
			}
		}

C2SRoomChatExpression 316 { 			
            request { 				
                expressionId 0 : integer 			
            } 			
            response { 				
                result 0 : integer 			
            } 		
        }
C2SShowHandle 317 {
            request {  
            } 			
            response { 	
            result 0 : integer 			
            } 		
        }
   		
    .rewardUserInfo {          	
            user 0 : string 			
            rewardgold 1 : integer 			
            rewardType 2 : integer 			
            rewardTime 3 : string  	
            cards1 4 : integer 
            cards2 5 : integer
            cards3 6 : integer 	
        }  		
    C2SGetRewardRecord 318 {
        request {
        } 			
        response {
            rewardUserList 0 : *rewardUserInfo
        } 		
    }




C2GGetMail 401 {
    	request {
			index 0 : integer
            type 1 : integer
		}
		response {
			.Mail {
				id 0 : integer
				time 1 : string
				title 2 : string
                state 3 : integer
			}
			maillist 0 : *Mail
			maxnum  1 : integer
		}
	}

C2GOpenMail 402 {
	 request {
			mailid 0 : integer
		}
		response {
			id 0 : integer
			txt 1 : string
			time 2 : string
			name 3 : string
			title 4 : string
		}
	}

C2GSendSupport 403 {
	 request {
			title 0 : string
			content 1 : string
		}
		response {
			result 0 : integer
		}
	}

C2GGmCommand 501 {
    	request {
			command 0 : integer
			data 1 : string
		}
		response {
			result 0 : integer
		}
	}

C2SGetOrder 601 { 
		request {
			index 0 : integer
		}
		response {
			order 0 : string
			gpayid 1 : string
		}
	}

C2SPaySuccess 602 { 
		request {
			order 0 : string
            orderInfo 1 : string
		}
		response {
			result 0 : integer
		}
	}

C2SPayFail 603 { 
		request {
			order 0 : string
		}
		response {
			result 0 : integer
		}
	}

    ";

    //Server to Client
    string s2c = @"

.package {
	type 0 : integer
	session 1 : integer
}

G2CRoleinfo 1 {
		request {
			id 0 : integer
            name 1 : string
            gold 2 : integer
            diamond 3 : integer
            vip 4 : integer
            lv 5 : integer
			horn 6 : integer
			taskhint 7 : integer
			coupon 8 : integer
			alms 9 : integer
            winnum 10 : integer
			losenum 11 : integer
            inviteCode 12 : string
            sex 13 : integer
            sexCnt 14 : integer
			nameCnt 15 : integer
		}
	}

S2CEnterRoom 2 { 
			request {
				id 0 : integer
				image 1 : string
				name 2 : string
				gold 3 : integer
				pos 4 : integer
				state 5 : integer
				winnum 6 : integer
				losenum 7 : integer
				coupon 9 : integer
                sex 10 : integer
			}
		}

S2CLeaveRoom 3 { 
			request {
				id 0 : integer
				pos 1 : integer
			}
		}

S2CStateChange 4 { 
			request {
				id 0 : integer
				iState 1 : integer
			}
		}

S2CRoomState 5 { 
			request {
				rState 0 : integer
			}
		}

S2CRoomInfo 6 { 
			request {
				state 0 : integer
				round 1 : integer
				basegold 2 : integer
				gold 3 : integer
				banker 4 : integer
				sell 5 : integer
                invite 6 : integer
				invitee 7 : integer
                roomid 8 : integer
			}
		}

S2CRoomAttrChange 7 { 
			request {
				key 0 : string
				val 1 : integer
			}
		}

S2CShowCards 8 { 
			request {
				wind 0 : integer
				fall 1 : integer
			}
		}

S2CAttrChange 9 { 
			request {
				sAttr 0 : string
				val 1 : integer
				pid 2 : integer
			}
		}

S2CSysNotify 10 { 
		request {
			val 0 : string
		}
}

S2COtherCards 11 { 
		request {
			cards1 0 : integer
			cards2 1 : integer
			cards3 2 : integer
			pos 3 : integer
			selfCards1 4 : integer
			selfCards2 5 : integer
			selfCards3 6 : integer
		}
	}

S2CNotify 12 { 
		request {
			val 0 : string
			name 1 : string
		}
	}

S2CRoomChat 13 { 
		request {
			val 0 : string
			pos 1 : integer
		}
	}

S2CGameNotify 14 { 
		request {
			str 0 : string
			title 1 : string
		}
	}

S2COnlineRewardTime 15 { 
		request {
			index 0 : integer
			time 1 : integer
		}
	}

S2CWinCards 16 { 
		request {
			cards1 0 : integer
			cards2 1 : integer
			cards3 2 : integer
            lose1 3 : integer
			lose2 4 : integer
			lose3 5 : integer
		}
	}

S2CUseItem 17 {
			request {
				spos 0 : integer
				tpos 1 : integer
				itemid 2 : integer
			}
		}

S2CAddFriend 18 {
			request {
				name 0 : string
				pid 1 : integer
			}
		}

S2CInviteFriendRoom 19 {
			request {
				name 0 : string
				pid 1 : integer
				room 2 : integer
				roomlv 3 : integer
                basegold 4 : integer
			}
		}


S2CRoomChatExpression 20 {
            request { 				
                expressionId 0 : integer 				
                pos 1 : integer 			
                } 		
            }
S2CRewardInfo 21 { 			
            request { 
            rewardAll 0 : string 	
            rewardGet 1 : integer 		
               } 	
            }


    ";

}
