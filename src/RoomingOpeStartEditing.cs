/*
 * Runs the start of room editing as a phase machine that the caller steps by calling Operate
 * repeatedly. It locks the menu title button, requests room data, and then waits in WaitReply
 * while a timer ticks. The reply accepted by OnPacketReceive and the timer callback both move the
 * phase to ResultReply. The timer path also sets the timeout flag. ResultReply then either starts
 * the rooming editor with the received rooms, or shows an alert and waits for it to be confirmed.
 * Exit unlocks the title button, and Operate returns true once the phase reaches None.
 */
using System;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LitePlayer;
using Briletro;

namespace Briletro
{
	class RoomingOpeStartEditing
		: HousingRoomToolStandardOpe<RoomingOpeStartEditing.PhaseId>
	{
		public enum PhaseId
		{
			None = 0		,
			Init			,
			Start			,
			Wait			,
			WaitReply		,
			ResultReply		,
			WaitReport		,
			Exit			,
		}

		public RoomingOpeStartEditing()
			: base(PhaseId.Init, PhaseId.Exit)
		{
		}

		/// <summary>
		/// Holds the popup's confirm result; -1 means the alert has not been answered yet.
		/// </summary>
		int	_result					;
		bool	_repResult			;
		HousingEditRoomParameter[]	_repRooms	;

		private struct configure
		{
			public const float TimeOutTime = 32;	// 32秒経過してリプライが不足している場合は、ロードを失敗させる。
		}

		private TimerCommand	_timer;
		private bool		_timeouted;

		private bool _operateInit(RoomingEditController Cont)
		{
			_repResult = false;
			// An empty array rather than null, so _repRooms holds an array even before any reply
			// arrives.
			_repRooms = new HousingEditRoomParameter[0];	// 空データ
			_timer = new TimerCommand();

			// メニューのタイトルボタンロック
			Cont.LockMenuTitleButton();
			return true;
		}

		/// <summary>
		/// 処理開始
		/// </summary>
		private bool _operateStart(RoomingEditController cont)
		{
			// リクエストする
			cont.RequestRoomsData();

			// 32秒経過してリプライが不足している場合は、ロードを失敗させる。
			_timer.SetInterval(configure.TimeOutTime);
			_timer.Callback = _on_timeouted;
			// Cleared on entering the wait, because ResultReply checks this flag together with
			// _repResult.
			_timeouted = false;

			return true;
		}

		private void _on_timeouted()
		{
			_repResult = false;
			_timeouted = true;
			// A timeout leaves _repResult false, so ResultReply takes the alert branch.
			_phase.Shift(PhaseId.ResultReply);
		}

		/// <summary>
		/// 返信待ち
		/// </summary>
		private bool _operateWaitReply(RoomingEditController cont)
		{
			// The timer only advances here, so the timeout can only fire while the phase is
			// WaitReply.
			_timer.Update();
			return false;	// 継続
		}

		/// <summary>
		/// 結果通知終了待ち
		/// </summary>
		private bool _operateWaitReport(RoomingEditController cont)
		{
			_result = cont.Popup.ObserveConfirm();
			// Any result other than -1 ends the wait, and the phase then moves on to Exit.
			return (_result != -1);
		}

		/// <summary>
		/// 結果通知終了
		/// </summary>
		private bool _operateExit(RoomingEditController cont)
		{// メニューのタイトルボタン解除
			cont.UnlockMenuTitleButton();
			return true;
		}

		public override bool Operate(RoomingEditController cont)
		{
			switch(_phase.Value){
			case PhaseId.Init:	_phase.Shift(_operateInit(cont), PhaseId.Start);	break;
			case PhaseId.Start:	_phase.Shift(_operateStart(cont), PhaseId.WaitReply);	break;
			case PhaseId.WaitReply:		_operateWaitReply(cont); break;
			case PhaseId.ResultReply:
				// Both conditions are needed for the editor to start: a reply arrived and the
				// timer did not fire. For example, a timeout leaves _repResult false, so the alert
				// is shown.
				if(_repResult && !_timeouted){
					int roomExpandCount = cont.RoomExpandCount;
					cont.StartupRoomingEditor(roomExpandCount, _repRooms);
					_phase.Shift(PhaseId.Exit);
				}else{
					cont.Popup.ShowAlert_HousingRoomsDataEvent();
					_phase.Shift(PhaseId.WaitReport); 
				}
				break;
			case PhaseId.WaitReport:	_phase.Shift(_operateWaitReport(cont), PhaseId.Exit); break;
			case PhaseId.Exit:			_phase.Shift(_operateExit(cont), PhaseId.None);	break;
			}

			// Becomes true only after Exit has run and shifted the phase to None.
			return _phase.Value == PhaseId.None;
		}

		public override bool OnPacketReceive(object _sender, HousingRoomPacketEvent.EventArgs args)
		{
			HousingMenuMain sender = _sender as HousingMenuMain;
			if(sender == null){
				return false;
			}
			// Packets that arrive outside WaitReply are refused, including a reply that comes
			// after the timeout has already moved the phase on.
			if(_phase.Value != PhaseId.WaitReply){
				return false;
			}
			if(args.Packet.GetEventCode() != EventCode.RoomsData){
				return false;
			}

			HousingRoomsDataEvent rep = args.Packet as HousingRoomsDataEvent;
			// The received room parameters become the input that StartupRoomingEditor gets in
			// ResultReply.
			_repRooms = rep.roomParameter;
			_repResult = true;
			_phase.Shift(PhaseId.ResultReply);

			return true;
		}
	}
}
