/*
 * Sits between the received event queue and the field code, and filters what the field sees by a
 * visibility flag. While invisible, the entrant, leaving, move and battle Pop methods still drain
 * their packets, but they only apply them to backupEntrant, a map of entrants keyed by object id
 * and type, and return null. Visible copies the recorded entrants into a resume list. Until
 * PopEntrantEventForField has handed all of them out, every other Pop method returns null without
 * reading the queue. Outgoing traffic here is limited to SendMove, which drops unchanged
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ゲーム世界での通信制御クラス (RajiV2で使用)
    ///
    /// ここでは以下のパケットの送信を受け持つ
    /// ・送信状態管理の都合や不要なパケット
    ///   ・移動通知
    ///
    /// ここでは以下のパケットの受信を受け持つ
    /// ・送信状態管理の都合や受信するとバグる可能性のあるパケット
    ///   ・入場通知
    ///   ・退場通知
    ///   ・移動通知
    ///   ・戦闘入り・戦闘終了通知
    /// </summary>
    public class NetworkControllerForWalk
    {
        /// <summary>
        /// 送信バッファ
        /// </summary>
        private NetworkCommandBuffer sendBuffer;

        /// <summary>
        /// 受信バッファ
        /// </summary>
        public EventPacketQueue receiveBuffer = new EventPacketQueue();

        /* ----------------------------------------------------
         * private
         * ----------------------------------------------------
         */

        /// <summary>
        /// 移動通知用の旧値
        /// </summary>
        private Vector3 oldPosition;

        /// <summary>
        /// 移動通知用の旧値
        /// </summary>
        private float oldRotationY;

        /// <summary>
        /// 【Warnig】RajiV1との互換性を考慮して以下の動作をさせません。
        /// フィールドでは「バックアップ通信を消して消えたキャラを表示させる」動作を行いますが
        /// RajiV1を使用するスタンプ移動でそれを行ってはならないため。
        /// 
        /// </summary>
        private bool currentCharactersInvisible;

        /// <summary>
        /// 複数のバトルで再開する時に送るリスト
        /// バトル中のフィールド番号など以外の条件でのスキップは仕様の混乱を招くので実装しない。
        /// </summary>
        private List<EntrantCharacter> receiveBufferForResume = new List<EntrantCharacter>();

        /// <summary>
        /// 見えないキー（遭遇者のフィールドID + オブジェクト属性）で送った場所を覚える。
        /// 「観音開きのマンホール」のための機能で見えなくする時だけ、表示させ、その時戻ってくる仕様。
        /// アイテムや街に入った場合は、遭遇者イベント複数受信されて位置更新されていればいいというコンセプトであり
        /// 定期的にイベント送信していない限りは、曖昧で良いというコンセプトであり「戻ってきた時だけ復元させる」というコンセプト
        /// データベースは通信速度次第でRajiV1互換用のキー（遭遇者のフィールドID）に向かって更新加算しに行くのがいいと思う
        /// 悪い時は、遭遇者の位置情報が更新されないという影響で済ませる。
        ///
        /// この仕組みは、ユーザーの肌感覚的に安定しやすいことを意識しているため「曖昧」であろうと「戻ってきた時だけ復元」に
        /// こだわったのがAPIの設計の意図。
        /// </summary>
        private Dictionary<long, EntrantCharacter> backupEntrant = new Dictionary<long, EntrantCharacter>();


        public NetworkControllerForWalk(NetworkCommandBuffer sendBuffer)
        {
            // sendBuffer is used only by SendMove; this class never reads incoming data from it.
            this.sendBuffer = sendBuffer;
        }

        public void Visible()
        {
            // Acts only on the invisible-to-visible transition, so a second call while already
            // visible does not restart the resume list.
            if (currentCharactersInvisible)
            {
                currentCharactersInvisible = false;
                //backupから復元
                receiveBufferForResume.Clear();
                // The list holds the same EntrantCharacter objects as backupEntrant. Entrants that
                // left while invisible are absent, and the rest carry the move and battle updates
                // received in the meantime.
                receiveBufferForResume.AddRange(backupEntrant.Values);
            }
        }

        public void Invisible()
        {
            if (!currentCharactersInvisible)
            {
                currentCharactersInvisible = true;
                // Dropping the resume list means entrants not yet handed out before going
                // invisible again are replayed only on the next Visible, from the backup as it is
                // then.
                receiveBufferForResume.Clear();
            }
        }

        public void ClearSymbol()
        {
            // Leaves the controller visible with no recorded entrants. Because the flag is already
            // false, a following Visible call does nothing.
            backupEntrant.Clear();
            currentCharactersInvisible = false;
            receiveBufferForResume.Clear();
        }


        // パケットを送る関数。

        /// <summary>
        /// 参加者移動通知
        /// </summary>
        public void SendMove(Vector3 position, float rotationY, MoveInterpolation moveMode)
        {
            // Exact float comparison, so any tiny change triggers a send. Because the stored
            // values start at zero, a first call with position (0,0,0) and rotation 0 sends
            // nothing.
            if (position.x == oldPosition.x &&
                position.y == oldPosition.y &&
                position.z == oldPosition.z &&
                rotationY == oldRotationY)
            {
                return;
            }
            // Stored before sending, so the next identical call is suppressed whatever sendBuffer
            // does with this one.
            oldPosition = position;
            oldRotationY = rotationY;

            sendBuffer.SendMove(position, rotationY, moveMode);
        }

        /// <summary>
        /// パケットが届いていたら一つ取り出す。
        /// </summary>
        public EntrantCharacter PopEntrantEventForField()
        {
            EntrantCharacter packet = null;
            // While invisible, the entrant is recorded in backupEntrant but null is returned, so
            // nothing reaches the caller until Visible replays it.
            if (currentCharactersInvisible)
            {
                var packetFieldEntrantEvent = receiveBuffer.PopEventPacket<FieldEntrantEvent>(EventCode.FieldEntrant);
                if (packetFieldEntrantEvent != null)
                {
                    OnRecvFieldEntrantEvent(packetFieldEntrantEvent);
                }
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                    // Replay takes priority over new packets. Each call hands out one backed-up
                    // entrant, and the queue is read again only after the list is empty.
                    packet = receiveBufferForResume[0];
                    receiveBufferForResume.RemoveAt(0);
                }
                else
                {
                    var packetFieldEntrantEvent = receiveBuffer.PopEventPacket<FieldEntrantEvent>(EventCode.FieldEntrant);
                    if (packetFieldEntrantEvent != null)
                    {
                        // The returned object is also stored in backupEntrant, so later move and
                        // battle packets update this same instance.
                        packet = OnRecvFieldEntrantEvent(packetFieldEntrantEvent);
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// パケットが届いていたら一つ取り出す。
        /// 
        /// </summary>
        public FieldLeavingEvent PopFieldLeavingEvent()
        {
            FieldLeavingEvent packet = null;
            if (currentCharactersInvisible)
            {
                var fieldLeavingEvent = receiveBuffer.PopEventPacket<FieldLeavingEvent>(EventCode.FieldLeaving);
                if (fieldLeavingEvent != null)
                {
                    // While invisible, a leaving packet only removes the entrant from
                    // backupEntrant, so that entrant is not replayed later.
                    OnRecvFieldLeavingEvent(fieldLeavingEvent);
                }
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    // Reached only when no replay is pending. While replay entries remain, this
                    // method returns null and leaves the queue untouched.
                    packet = receiveBuffer.PopEventPacket<FieldLeavingEvent>(EventCode.FieldLeaving);
                    if (packet != null)
                    {
                        OnRecvFieldLeavingEvent(packet);
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// パケットが届いていたら一つ取り出す。
        /// また、現在可視状態BackupEntrantデータベースが復元用にキー（遭遇者のフィールドID）で作られている最中だったらそれも更新する
        /// </summary>
        public MoveEvent PopMoveEvent()
        {
            MoveEvent packet = null;
            if (currentCharactersInvisible)
            {
                var moveEvent = receiveBuffer.PopEventPacket<MoveEvent>(EventCode.Move);
                if (moveEvent != null)
                {
                    // A move received while invisible only updates an already recorded entrant;
                    // moves for unknown keys are dropped.
                    OnRecvMoveEvent(moveEvent);
                }
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    // As with leaving events, moves stay in the queue while replay entries remain.
                    packet = receiveBuffer.PopEventPacket<MoveEvent>(EventCode.Move);
                    if (packet != null)
                    {
                        OnRecvMoveEvent(packet);
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// パケットが届いていたら一つ取り出す。
        /// また、現在可視状態BackupEntrantデータベースが復元用にキー（遭遇者のフィールドID）で作られている最中だったらそれも更新する
        /// </summary>
        public EntrantBattleChangedEvent PopEntrantBattleChangedEvent()
        {
            EntrantBattleChangedEvent packet = null;
            if (currentCharactersInvisible)
            {
                var entrantBattleChanged = receiveBuffer.PopEventPacket<EntrantBattleChangedEvent>(EventCode.EntrantBattleChanged);
                if (entrantBattleChanged != null)
                {
                    // Applied to the backup entry so that a replayed entrant carries the latest
                    // battle flag.
                    OnRecvEntrantBattleChangedEvent(entrantBattleChanged);
                }
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    packet = receiveBuffer.PopEventPacket<EntrantBattleChangedEvent>(EventCode.EntrantBattleChanged);
                    if (packet != null)
                    {
                        OnRecvEntrantBattleChangedEvent(packet);
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// Follows the same invisible, replay and normal cases as PopEntrantBattleChangedEvent,
        /// applied to the able-to-enter-battle flag.
        /// </summary>
        public AbleToEnterBattleEvent PopAbleToEnterBattleEvent()
        {
            AbleToEnterBattleEvent packet = null;
            if (currentCharactersInvisible)
            {
                var ableToEnterBattle = receiveBuffer.PopEventPacket<AbleToEnterBattleEvent>(EventCode.AbleToEnterBattle);
                if (ableToEnterBattle != null)
                {
                    OnRecvAbleToEnterBattleEvent(ableToEnterBattle);
                }
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    packet = receiveBuffer.PopEventPacket<AbleToEnterBattleEvent>(EventCode.AbleToEnterBattle);
                    if (packet != null)
                    {
                        OnRecvAbleToEnterBattleEvent(packet);
                    }
                }
            }

            return packet;
        }

        public ReplaceFieldEvent PopReplaceFieldEvent()
        {
            ReplaceFieldEvent packet = null;
            
            // Unlike the entrant, leaving, move and battle Pop methods, this one does not consume
            // ReplaceField packets while invisible or replaying. They stay queued and no backup
            // state changes.
            if (currentCharactersInvisible)
            {
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    packet = receiveBuffer.PopEventPacket<ReplaceFieldEvent>(EventCode.ReplaceField);
                }
            }
            return packet;
        }

        public ExitFieldEvent PopExitFieldEvent()
        {
            ExitFieldEvent packet = null;
            // Exit packets also stay queued while invisible or while replay entries remain.
            if (currentCharactersInvisible)
            {
            }
            else
            {
                //復元シーケンス中
                if (receiveBufferForResume.Count > 0)
                {
                }
                else
                {
                    packet = receiveBuffer.PopEventPacket<ExitFieldEvent>(EventCode.ExitField);
                    if (packet != null)
                    {
                        // An exit packet empties backupEntrant, so nothing recorded before it can
                        // be replayed later.
                        if (backupEntrant.Count > 0)
                        {
                            backupEntrant.Clear();
                        }
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// RajiV2専用
        /// 受信パケットのフィールドへの入場者通知を処理
        /// 
        /// ただ、与えられた側が好んで使うかは、遭遇者が非戦闘員であるかなどを加味する必要があるため
        /// うまく使っていただく。
        ///
        /// 非可視状態の場合はデータベースを更新しているだけで
        /// 戻ってきた時に最新化するための対象パケットではない。
        /// </summary>
        public EntrantCharacter OnRecvFieldEntrantEvent(FieldEntrantEvent packet)
        {
            EntrantCharacter recvBuffer = new EntrantCharacter();
            recvBuffer.FromPacket(packet);

            long key = this.CreateLocalKey(packet.objectId, packet.objectType);
            // A repeated key replaces the previous entry with the newly built one instead of
            // adding a duplicate.
            backupEntrant[key] = recvBuffer;

            return recvBuffer;
        }

        /// <summary>
        /// RajiV2専用
        /// 受信パケットのフィールドからの退場者通知を処理
        /// 
        /// 非可視状態の場合はデータベースを更新しているだけで
        /// 戻ってきた時に最新化するための対象パケットではない。
        /// </summary>
        public void OnRecvFieldLeavingEvent(FieldLeavingEvent packet)
        {
            long key = this.CreateLocalKey(packet.objectId, packet.objectType);
            // Removing an absent key does nothing, so a leave without an earlier enter is ignored.
            backupEntrant.Remove(key);
        }

        /// <summary>
        /// RajiV2専用
        /// 受信パケットの移動通知を処理
        /// 
        /// 非可視状態の場合はデータベースを更新しているだけで
        /// 戻ってきた時に最新化するための対象パケットではない。
        /// </summary>
        public void OnRecvMoveEvent(MoveEvent packet)
        {
            long key = this.CreateLocalKey(packet.objectId, packet.objectType);
            EntrantCharacter entrantCharacter;
            // Only entrants already recorded are updated; a move for a key never entered is
            // discarded.
            if (backupEntrant.TryGetValue(key, out entrantCharacter))
            {
                entrantCharacter.position = new Vector3(packet.position.x, packet.position.y, packet.position.z);
                entrantCharacter.rotationY = packet.rotationY;
                entrantCharacter.recvMove = true;
            }
        }

        /// <summary>
        /// RajiV2専用
        /// 受信パケットの戦闘フラグの変化通知を処理
        /// 
        /// 非可視状態の場合はデータベースを更新しているだけで
        /// 戻ってきた時に最新化するための対象パケットではない。
        /// </summary>
        public void OnRecvEntrantBattleChangedEvent(EntrantBattleChangedEvent packet)
        {
            long key = this.CreateLocalKey(packet.objectId, packet.objectType);
            EntrantCharacter entrantCharacter;
            // Unknown keys are ignored here, as in OnRecvMoveEvent.
            if (backupEntrant.TryGetValue(key, out entrantCharacter))
            {
                entrantCharacter.isBattle = packet.isBattle;
                entrantCharacter.recvEntrantBattleChanged = true;
            }
        }

        /// <summary>
        /// RajiV2専用
        /// 受信パケットのバトル可能変化通知を処理
        /// 
        /// 非可視状態の場合はデータベースを更新しているだけで
        /// 戻ってきた時に最新化するための対象パケットではない。
        /// </summary>
        public void OnRecvAbleToEnterBattleEvent(AbleToEnterBattleEvent packet)
        {
            long key = this.CreateLocalKey(packet.objectId, packet.objectType);
            EntrantCharacter entrantCharacter;
            // Unknown keys are ignored, matching the other update handlers.
            if (backupEntrant.TryGetValue(key, out entrantCharacter))
            {
                entrantCharacter.ableToEnterBattle = packet.ableToEnterBattle;
                entrantCharacter.recvAbleToEnterBattle = true;
            }
        }

        /// <summary>
        /// RajiV2専用
        /// </summary>
        private long CreateLocalKey(int objectId, ObjectType objectType)
        {
            // Packs objectId into the high 32 bits and objectType into the low 32 bits. Example:
            // id 5 with a type value of 2 gives 0x0000000500000002. The uint cast on objectType
            // stops a negative value from sign-extending into the id half.
            return ((long)(uint)objectId << 32) | (uint)objectType;
        }
    }
}
