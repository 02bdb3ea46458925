/*
 * Places a stop-loss order for the position held in GlobalConst.g_Position. SetStopLoss stores the
 * percentage and derives a stop price that distance from the average entry price on the losing
 * side. It takes the absolute position size as the quantity and passes both to SetStopLossInput,
 * which submits through OrderClass tagged with _OrderText and reports success by finding "orderID"
 * in the response. A zero at any step returns 0 before an order is sent. The other private helpers
 * scan GlobalConst.g_OrderList for orders with a nonzero stopPx or with this tag.
 */
using System;

namespace GardaVan
{
    class stopLossBM
    {
        public stopLossBM()
        {
            return;
        }

        /// <summary>
        /// Tag sent with each order this class submits; the cancel helpers find g_OrderList entries
        /// by comparing their text to it.
        /// </summary>
        static string _OrderText = "stStopLoss";

        /// <summary>
        /// Holds the last percentage given to SetStopLoss; 0 means no stop-loss is placed.
        /// </summary>
        private int _stopPer = 0;

        /// <summary>
        /// Returns 1 only when the submission response contains "orderID", otherwise 0. errLog
        /// receives the response with quotes removed, and is left unchanged on any early return.
        /// </summary>
        public int SetStopLoss(int stopPer, ref string errLog)
        {
            double stopPrice = 0;
            double stopQty = 0;

            _stopPer = stopPer;

            if(_stopPer == 0)
                return 0;


            //손절가를 구함
            stopPrice = getstopPrice(_stopPer);
            // A flat position (currentQty 0) leaves the price at 0, so nothing is submitted.
            if (stopPrice == 0)
                return 0;

            //참가수량을 구함
            stopQty = getQty();
            if (stopQty == 0)
                return 0;


            // Grab 실행
            return SetStopLossInput(stopPrice, stopQty, ref errLog);
        }

        /// <summary>
        /// Returns the absolute position size truncated to an int, e.g. currentQty -250 gives 250,
        /// and 0 when flat.
        /// </summary>
        private int getQty()
        {
            double Qty = 0;
            if (GlobalConst.g_Position.currentQty > 0)
            {
                Qty = GlobalConst.g_Position.currentQty;
            }
            else if (GlobalConst.g_Position.currentQty < 0)
            {
                Qty = GlobalConst.g_Position.currentQty * -1;
            }
            return (int)Qty;
        }



        // 평균 진입 가격에서 stopPer만큼해서 손절가를 반환 함
        private int getstopPrice(int stopPer)
        {
            double Price = 0;
            double stopGab = 0;

            // The gap is truncated to a whole number: avgEntryPrice 9500 with stopPer 3 gives 285,
            // so a long stops at 9215 and a short at 9785.
            stopGab = (int)(GlobalConst.g_Position.avgEntryPrice * (stopPer / 100.0));


            //롱일경우
            if (GlobalConst.g_Position.currentQty > 0)
            {
                Price = GlobalConst.g_Position.avgEntryPrice - stopGab;
            }
            else if (GlobalConst.g_Position.currentQty < 0)
            {
                Price = GlobalConst.g_Position.avgEntryPrice + stopGab;
            }
            // A fractional entry price is truncated here as well.
            return (int)Price;
        }

        /// <summary>
        /// Counts entries with a nonzero stopPx; any UserType other than 0 returns 0.
        /// </summary>
        private int getStopLossCnt(int UserType)
        {
            int retValue = 0;
            if (UserType == 0)
            {
                for (int i = 0; i < GlobalConst.g_OrderList.Count; i++)
                {
                    if (GlobalConst.g_OrderList[i].stopPx != 0)
                    {
                        retValue = retValue + 1;
                    }

                }
            }
            return retValue;
        }

        private bool IsOrderListPrice(int UserType, double InPrice, double InQty)
        {
            bool retBool = false;
            if (UserType == 0)
            {
                for (int i = 0; i < GlobalConst.g_OrderList.Count; i++)
                {
                    if (GlobalConst.g_OrderList[i].stopPx != 0)
                    {
                        // An existing stop counts as a match when its price is within 2 of InPrice
                        // and the absolute quantities are equal, e.g. stopPx 9213 against 9215
                        // with the same size returns true.
                        if ((Math.Abs(Math.Abs(GlobalConst.g_OrderList[i].stopPx) - Math.Abs(InPrice))) <= 2
                            && Math.Abs(GlobalConst.g_OrderList[i].OrderQty) == Math.Abs(InQty))
                        {
                            //이미 동일한 스탑로스가 존재해서 메길 필요가 없을 경우 
                            return true;
                        }

                    }

                }
            }
            return retBool;
        }



        //select 0:비트맥스 1:비트덱스
        //InPrice 이익실현가격
        //InQty 취소할그랩 수량 * -1 하면 이익실현 수량
        private void stopLossCancel(int UserType, double InPrice, double InQty)
        {
            OrderClass order = new OrderClass();
            if (UserType == 0)
            {
                for (int i = 0; i < GlobalConst.g_OrderList.Count; i++)
                {
                    if (GlobalConst.g_OrderList[i].text == _OrderText)
                    {
                        // A tagged order whose price and size both match is skipped; only a
                        // differing one leads to the wait.
                        if (GlobalConst.g_OrderList[i].OrderPrice != InPrice
                            || Math.Abs(GlobalConst.g_OrderList[i].OrderQty) != Math.Abs(InQty))
                        {
                            // Each differing tagged order adds one Delay(1500) call, so the total
                            // wait grows with the number of such orders.
                            CommonFunc.Delay(1500);
                        }
                    }


                }
            }
        }

        private void StopLossUserCancel(int UserType)
        {
            OrderClass order = new OrderClass();
            if (UserType == 0)
            {
                for (int i = 0; i < GlobalConst.g_OrderList.Count; i++)
                {
                    if (GlobalConst.g_OrderList[i].text == _OrderText)
                    {
                        CommonFunc.Delay(1500);
                    }


                }
            }
        }
        /// <summary>
        /// Unlike the two methods above, this runs with no UserType check.
        /// </summary>
        private void ProfitAllCancel()
        {
            OrderClass order = new OrderClass();
            for (int i = 0; i < GlobalConst.g_OrderList.Count; i++)
            {
                if (GlobalConst.g_OrderList[i].text == _OrderText)
                {
                    CommonFunc.Delay(1500);
                }
            }
        }


        //InPrice 손절가격
        //InQty 손절 수량
        //반환값 1:주문이 접수된 경우(orderID 있음) 0:그 외
        private int SetStopLossInput(double InPrice,double InQty, ref string errorLog)
        {
            int errorCode = 0;
            //ERROR 방지용 코드
            string position = "";
            // A zero quantity falls into the else branch, but SetStopLoss has already returned
            // before this point when flat.
            if (GlobalConst.g_Position.currentQty > 0)
            {
                position = "공매수";
            }
            else
            {
                position = "공매도";
            }

            OrderClass clsOrder = new OrderClass();
            if (position == "공매수")
            {
                // Price and quantity are sent as strings through ToString, with the side label
                // opposite to the held position.
                errorLog = clsOrder.InputOrderBitMaxStopLoss("역공매도", InPrice.ToString(), InQty.ToString(), _OrderText);
            }
            else
            {
                errorLog = clsOrder.InputOrderBitMaxStopLoss("역공매수", InPrice.ToString(), InQty.ToString(), _OrderText);
            }
            // Quotes are removed before the search, so the text returned to the caller lacks them.
            errorLog = errorLog.Replace("\"", "");
            if (errorLog.IndexOf("orderID") > -1)
            {
                errorCode = 1;
            }
            else
            {
                errorCode = 0;
            }
            return errorCode;
        }




    }
}
