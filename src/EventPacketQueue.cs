/*
 * Holds received serialized events in arrival order and hands them out from the front. Callers
 * peek at the front entry's event code. They then either drop the entry with PopEvent or decode it
 * into a typed packet with the PopEventPacket or PeekEventPacket methods, which build a
 * NetworkReader over the stored bytes starting at the entry's offset. The list is also exposed
 * through EventList, so outside code can clear or fill it.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    public class EventPacketQueue
    {

        /// <summary>
        /// Add appends to the end and every removal in this class takes index 0, so index 0 is the
        /// oldest entry.
        /// </summary>
        private List<SerializedEventBytes> packetDatas = new List<SerializedEventBytes>();

        public EventPacketQueue()
        {
        }

        // データ追加
        public void Add(SerializedEventBytes eventBytes)
        {
            packetDatas.Add(eventBytes);
        }

        // イベントの種類を見る
        public EventCode PeekEventCode()
        {
            // This value is returned when the queue is empty, so callers can compare against a
            // specific code without a null check.
            EventCode ret = EventCode.Invilid;

            // イベントデータを取り出す
            SerializedEventBytes eventBytes = PeekEvent();

            if (eventBytes != null)
                ret = eventBytes.GetEventCode();

            return ret;
        }

        // データをPEEK
        public SerializedEventBytes PeekEvent()
        {
            SerializedEventBytes packetData = null;

            if (packetDatas.Count > 0)
            {
                packetData = packetDatas[0];
            }
            else
            {
                packetData = null;
            }

            return packetData;
        }

        // データをPOP
        public SerializedEventBytes PopEvent()
        {
            SerializedEventBytes packetData;

            if (packetDatas.Count <= 0)
            {
                return null;
            }

            packetData = packetDatas[0];
            packetDatas.RemoveAt(0);

            return packetData;
        }
        
        //イベントリストをpublicに
        public List<SerializedEventBytes> EventList
        {
            // Returns the live list itself, not a copy, so a Clear or Add made through it changes
            // this queue.
            get
            {
                return packetDatas;
            }
        }

        public T PopEventPacket<T>(EventCode filterCode) where T : EventPacketBase, new()
        {

            // イベントデータを取り出す
            SerializedEventBytes eventBytes = PeekEvent();

            if (eventBytes == null)
                return null;

            // A mismatched front entry is left queued, so the caller can try another code on the
            // same entry.
            if (eventBytes.GetEventCode() != filterCode)
                return null;

            T packet = new T();
            NetworkReader reader = new NetworkReader(eventBytes.eventBytes, eventBytes.offset);
            // Decoding runs before PopEvent, so if Read throws, the entry is still at the front.
            packet.Read(reader);

            // 一個削除
            PopEvent();

            return packet;
        }

        /// <summary>
        /// Takes no filter and does no empty check, so the queue must hold at least one entry. The
        /// controllers ensure this by testing PeekEventCode first.
        /// </summary>
        public T PopEventPacket2<T>() where T : EventPacketBase, new()
        {
            // イベントデータを取り出す
            SerializedEventBytes eventBytes = packetDatas[0];

            T packet = new T();
            NetworkReader reader = new NetworkReader(eventBytes.eventBytes, eventBytes.offset);
            packet.Read(reader);

            // 一個削除
            packetDatas.RemoveAt(0);

            return packet;
        }

        public T PeekEventPacket<T>(EventCode filterCode) where T : EventPacketBase, new()
        {
            // イベントデータを取り出す
            SerializedEventBytes eventBytes = PeekEvent();

            if (eventBytes == null)
                return null;

            if (eventBytes.GetEventCode() != filterCode)
                return null;

            T packet = new T();
            NetworkReader reader = new NetworkReader(eventBytes.eventBytes, eventBytes.offset);
            packet.Read(reader);

            return packet;
        }
    }
}
