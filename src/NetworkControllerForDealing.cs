/*
 * Tracks the state of one trade with another player and sends trade commands through a shared
 * NetworkCommandBuffer. A state event from the server replaces the trade id, partner id, current
 * state, cancel response and partner items. A refusal event raises an error flag and stores its
 * response. update clears the per-frame flags, so checkNewStateComesFromServer and getErrorFlag
 * must be read after the receive handlers run and before the next update.
 */
namespace Briletro
{
    public class NetworkControllerForDealing
    {
        private NetworkCommandBuffer sendBuffer;
        private int DealingId;
        private int OPCID;
        private DealingState State;
        private bool receivedStateFlag;
        private DealingState receivedState;
        private TradePacketParameter itemsFromOPC;
        private bool errorFlag;
        private DealingResponse dealingResponse;
        private DealingCancelResponse cancelResponse;

        public NetworkControllerForDealing(NetworkCommandBuffer sendBuffer)
        {
            this.sendBuffer = sendBuffer;
        }

        public bool SendDealingProgress(bool inquiry_mode)
        {
            sendBuffer.SendDealingProgress(DealingId, State);
            return true;
        }

        public bool SendCancel()
        {
            // Cancelling sends trade id 0 rather than the current DealingId.
            sendBuffer.SendDealingProgress(0, DealingState.Cancel);
            return true;
        }

        public bool SendDealingItemChoice(TradePacketParameter tradeDataPacket)
        {
            // Item choices are accepted only while the last state from the server is ItemChoice.
            // Otherwise nothing is sent and false is returned.
            if ( this.State != DealingState.ItemChoice )
            {
                return false;
            }
            sendBuffer.SendDealingItemChoice(this.DealingId, tradeDataPacket);
            return true;
        }

        public int getDealingId()
        {
            return this.DealingId;
        }

        public void update()
        {
            this.errorFlag = false;
            this.receivedStateFlag = false;
        }

        public bool getErrorFlag()
        {
            return this.errorFlag;
        }

        public TradePacketParameter getItemsFromOPC()
        {
            return this.itemsFromOPC;
        }

        public void clearItemsFromOPC()
        {
            // Lets the caller mark the partner's items as consumed; the next state event sets them
            // again.
            this.itemsFromOPC = null;
        }

        public bool checkNewStateComesFromServer()
        {
            return this.receivedStateFlag;
        }

        public DealingState getNewState()
        {
            return this.receivedState;
        }

        public int getOPCID()
        {
            return this.OPCID;
        }

        public DealingResponse getDealingResponse()
        {
            return this.dealingResponse;
        }

        public DealingCancelResponse getCancelResponse()
        {
            return this.cancelResponse;
        }

        public void OnRecvDealingStateEvent(DealingStateEvent packet)
        {
            this.receivedStateFlag = true;
            this.receivedState = packet.dealingState;
            // The server's state becomes the local State, which both SendDealingProgress and
            // SendDealingItemChoice use.
            this.State = this.receivedState;
            this.DealingId = packet.DealingId;
            this.OPCID = packet.PartnerId;
            this.cancelResponse = packet.CancelResponse;
            this.itemsFromOPC = packet.itemListFromPartner;
        }

        public void OnRecvDealingRefusalEvent(DealingRefusalEvent packet)
        {
            this.errorFlag = true;
            this.dealingResponse = packet.response;
        }
    }
}
