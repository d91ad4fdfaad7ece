using System;
using System.Diagnostics;
using dalbelix.communication;
using dalbelix.data.model;

namespace dalbelix.data.parser {

    /// <summary>
    /// Класс, служащий для расчёта текущего количества ресурсов в городе на основе серверных и клиентских данных.
    /// </summary>
    public class CityResources
    {
        /// <summary>
        /// Секундомер для внутреннего отсчёта времени.
        /// </summary>
        private static Stopwatch localTime = Stopwatch.StartNew();

        /// <summary>
        /// Дельта между серверным временем и локальным.
        /// 
        /// Инвариант:
        ///     serverTime == localTime + serverTimeDelta
        /// </summary>
        private static double serverTimeDelta = 0;

        /// <summary>
        /// Этот флаг будет проставлен, как только станет известна разница между клиентским и серверным временем.
        /// </summary>
        private static bool timeBaseIntialized = false;

        /// <summary>
        /// По каким ресурсам возможно отрицательное (убывающее) количество.
        /// 
        /// Инвариант:
        ///     только для АЛГО CITY
        /// </summary>
        private static bool[] canBeNegative = new bool[]{
            true, false, false, false, false
        };

        /// <summary>
        /// Алгоритм CITY. Стандартная формула расчёта ресурсов в кажом городе.
        /// </summary>
        private const int  ALGO_CITY = 1;

        /// <summary>
        /// Алгорим RESOURSE POINT - используется для ресурсных точек (поля, кладбища, хижины).
        /// </summary>
        private const int ALGO_RES_POINT = 2;

        /// <summary>
        /// Этот флаг будет проставлен, как только будет выставлено начальное количество
        /// ресурсов и начального ts.
        /// </summary>
        private bool storeInitialized = false;

        /// <summary>
        /// Этот флаг будет проставлен, когда станут известны нормы по сбросу ресурсов.
        /// </summary>
        private bool maxStoreInitialized = false;

        /// <summary>
        /// Этот флаг будет проставлен, как только станет известна производительность каждого ресурса.
        /// </summary>
        private bool productivityInitialized = false;


        /// <summary>
        /// Этот флаг будет проставлен, как только будет известен алгоритм расчёта.
        /// </summary>
        private bool algoInitialized = false;

        // Дальше пошли стандартные объекты-представления
        // 
        //  Инвариант:
        //      помещены в локальные переменных для производительности расчётов

        private double        ts = 0;
        /// <summary>
        /// These arrays each hold five slots, 0 to 4, in the order fuel, energy, metal, money and
        /// plastic used by the getters.
        /// </summary>
        private double[]         store;
        private double[]      maxStore;
        private double[]  productivity;
        /// <summary>
        /// A value of -1 means no algorithm is set; setAlgo accepts only ALGO_CITY or
        /// ALGO_RES_POINT.
        /// </summary>
        private int              algo = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        public CityResources()
        {
            store        = new double[5];
            maxStore     = new double[5];
            productivity = new double[5];
        }

        /// <summary>
        /// Устанавливает серверное время.
        ///
        /// Должно вызваться до какой-либо работы с данным классом.
        /// </summary>
        public static void setServerTime(double serverTimeUnixtime)
        {
            timeBaseIntialized = true;
            // Times are in seconds. The delta is taken against the stopwatch reading now, so later
            // reads only add local elapsed time. Example: server time 1000 with the stopwatch at
            // 4000 ms gives a delta of 996.
            serverTimeDelta    = serverTimeUnixtime - 0.001d * localTime.ElapsedMilliseconds;
        }

        /// <summary>
        /// Устанавливает количество ресурсов
        /// </summary>
        public void setStoreWithTimestamp(double r1, double r2, double r3, double r4, double r5, double ts)
        {
            // ts must use the same seconds base as setServerTime, because the elapsed time is
            // measured from it.
            this.storeInitialized= true;
            this.store    [0] = r1;
            this.store    [1] = r2;
            this.store    [2] = r3;
            this.store    [3] = r4;
            this.store    [4] = r5;
            this.ts           = ts;
        }

        /// <summary>
        /// Устанавливают нормы сброса.
        /// </summary>
        public void setMaxStore(double m1, double m2, double m3, double m4, double m5)
        {
            this.maxStoreInitialized = true;
            this.maxStore [0] = m1;
            this.maxStore [1] = m2;
            this.maxStore [2] = m3;
            this.maxStore [3] = m4;
            this.maxStore [4] = m5;
        }

        /// <summary>
        /// Устанавливает производительность.
        /// </summary>
        public void setProductivity(double p1, double p2, double p3, double p4, double p5)
        {
            this.productivityInitialized = true;
            this.productivity [0] = p1;
            this.productivity [1] = p2;
            this.productivity [2] = p3;
            this.productivity [3] = p4;
            this.productivity [4] = p5;
        }

        /// <summary>
        /// Устанавливает алгоритм расчёта ресурсов.
        /// </summary>
        public void setAlgo(int algo)
        {
            // Any other value is ignored and keeps the previous algorithm and flag.
            if (algo == ALGO_CITY || algo == ALGO_RES_POINT)
            {
                this.algoInitialized = true;
                this.algo = algo;
            }
        }

        /// <summary>
        /// Проверяет, возможно ли провести расчёт.
        /// </summary>
        private bool canGetCurrentAmount()
        {
            if (!algoInitialized)
            {
                return false;
            }
            switch (algo)
            {
            case ALGO_CITY:
                // CITY extrapolates over time, so it also needs the time base and productivity;
                // RES_POINT needs only stored and maximum amounts.
                return timeBaseIntialized && storeInitialized && maxStoreInitialized && productivityInitialized;
            case ALGO_RES_POINT:
                return storeInitialized && maxStoreInitialized;
            default:
                return false;
            }
        }

        /// <summary>
        /// Высчитывает текущее количество ресурса определённого типа
        /// </summary>
        private double getCityOneResourceCount(int resId)
        {
            // Current server time in seconds, from the local stopwatch plus the delta.
            double curTime = 0.001d * localTime.ElapsedMilliseconds + serverTimeDelta;
            // Productivity is per hour. Example: store 100, productivity 360 and 600 s since ts
            // give 100 + 360 * 600 / 3600 = 160.
            double count   = store[resId] + productivity[resId] * (curTime - this.ts)/3600d;

            // At or above the cap, growth is frozen at the stored value, but a decline from
            // negative productivity still applies.
            if (store[resId] >= maxStore[resId]) {
                if (count >= store[resId]) {
                    return store[resId];
                } else {
                    // Only slot 0 may go below zero; the others are floored at 0.
                    return canBeNegative[resId] ? count : Math.Max(0, count);
                }
            } else {
                // Below the cap the result is clamped to the cap, and slots that cannot be
                // negative are also floored at 0.
                return canBeNegative[resId] ? Math.Min(count, maxStore[resId])
                                            : Math.Min(Math.Max(0, count), maxStore[resId]);
            }
        }

        /// <summary>Gets the current fuel amount.</summary>
        /// <returns> Fuel Amount </returns>
        public int getCurrentFuelAmount(bool canBeNegative = false)
        {
            // Gives 0 whenever inputs are missing, so 0 can also mean the amount cannot be
            // computed yet.
            if (!canGetCurrentAmount())
            {
                return 0;
            }
            switch (algo)
            {
            case ALGO_CITY:
                // The caller may allow a negative fuel value; otherwise it is floored at 0 again.
                // The int cast truncates toward zero, so 12.9 gives 12 and -3.7 gives -3.
                return canBeNegative ? (int) getCityOneResourceCount(0) : (int) Math.Max(0d, getCityOneResourceCount(0));
            // Resource points are not computed by these getters and give 0.
            case ALGO_RES_POINT:
            default:
                break;
            }
            return 0;
        }

        /// <summary>Gets the current energy amount.</summary>
        /// <returns>The current energy amount.</returns>
        public int getCurrentEnergyAmount()
        {
            if (!canGetCurrentAmount())
            {
                return 0;
            }
            switch (algo)
            {
            case ALGO_CITY:
                return (int)getCityOneResourceCount(1);
            case ALGO_RES_POINT:
            default:
                break;
            }
            return 0;
        }

        /// <summary>Gets the current metal amount.</summary>
        /// <returns>The current metal amount.</returns>
        public int getCurrentMetalAmount()
        {
            if (!canGetCurrentAmount())
            {
                return 0;
            }
            switch (algo)
            {
            case ALGO_CITY:
                return (int) getCityOneResourceCount(2);
            case ALGO_RES_POINT:
            default:
                break;
            }
            return 0;
        }

        /// <summary>Gets the current money amount.</summary>
        /// <returns>The current money amount.</returns>
        public int getCurrentMoneyAmount()
        {
            if (!canGetCurrentAmount())
            {
                return 0;
            }
            switch (algo)
            {
            case ALGO_CITY:
                return (int) getCityOneResourceCount(3);
            case ALGO_RES_POINT:
            default:
                break;
            }
            return 0;
        }

        /// <summary>Gets the current plastic amount.</summary>
        /// <returns>The current plastic amount.</returns>
        public int getCurrentPlasticAmount()
        {
            if (!canGetCurrentAmount())
            {
                return 0;
            }
            switch (algo)
            {
            case ALGO_CITY:
                return (int) getCityOneResourceCount(4);
            case ALGO_RES_POINT:
            default:
                break;
            }
            return 0;
        }
    }
}
