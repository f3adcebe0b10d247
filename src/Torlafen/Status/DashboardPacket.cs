/*
 * Holds one snapshot of dashboard readings: speeds, fuel figures, voltage, distance and ignition.
 * It also defines an event-argument type for fuel-capacity loading. DashboardPacket compares
 * snapshots value by value through Equals and copies or resets them through Set, so a caller can
 * keep one instance and refresh it in place. FuelCapacityLoaderEventArgs carries a parameter id, a
 * selected index and a fuel value fixed at construction, plus a TankCapacity that can be assigned
 * afterwards.
 */
using System;
using System.Data.SqlClient;
using FentaTo.Log;
using System.Windows.Forms;
using Shared.Communication3;
using BradeZa.VehicleParameters;
using BradeZa;
using System.Windows;

namespace Torlafen.Status
{
    public class DashboardPacket
    {
        private double mSpeed;
        private double mEngineSpeed;
        private double mFuel;
        private double mFuelCup;
        private double mVoltage;
        private double mFuelValue;
        private double mDistance;
        private bool mIgnition;

        /// <summary>
        /// Compares seven readings with exact double equality. FuelCup is not among them, so
        /// packets that differ only in FuelCup are reported as equal. Any argument that is not a
        /// DashboardPacket, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            DashboardPacket dp = obj as DashboardPacket;

            if (dp == null)
                return false;

            if (dp.EngineSpeed != this.EngineSpeed)
                return false;

            if (dp.Fuel != this.Fuel)
                return false;

            if (dp.FuelValue != this.FuelValue)
                return false;

            if (dp.Speed != this.Speed)
                return false;

            if (dp.Voltage != this.Voltage)
                return false;

            if (dp.Distance != this.Distance)
                return false;            

            if (dp.Ignition != this.Ignition)
                return false;

            return true;
        }

        /// <summary>
        /// Copies every reading from p, FuelCup included, so afterwards this.Equals(p) is true.
        /// </summary>
        public void Set(DashboardPacket p)
        {
            // A null source resets the packet: all readings go to zero and ignition goes off,
            // except FuelCup, which becomes 1.
            if (p == null)
            {
                this.EngineSpeed = 0;
                this.Fuel = 0;
                this.FuelValue = 0;
                this.Speed = 0;
                this.Voltage = 0;
                this.Distance = 0;
                this.FuelCup = 1;
                this.Ignition = false;
                return;
            }

            this.EngineSpeed = p.EngineSpeed;
            this.Fuel = p.Fuel;
            this.FuelValue = p.FuelValue;
            this.Speed = p.Speed;
            this.Voltage = p.Voltage;
            this.Distance = p.Distance;
            this.FuelCup = p.FuelCup;
            this.Ignition = p.Ignition;
        }
        
        public double Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }

        public double EngineSpeed
        {
            get { return mEngineSpeed; }
            set { mEngineSpeed = value; }
        }

        public double Fuel
        {
            get { return mFuel; }
            set { mFuel = value; }
        }

        public double FuelCup
        {
            get { return mFuelCup; }
            set { mFuelCup = value; }
        }

        public double Voltage
        {
            get { return mVoltage; }
            set { mVoltage = value; }
        }

        public double FuelValue
        {
            get { return mFuelValue; }
            set { mFuelValue = value; }
        }

        public double Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }

        public bool Ignition
        {
            get { return mIgnition; }
            set { mIgnition = value; }
        }
    }

    public class FuelCapacityLoaderEventArgs : EventArgs
    {
        public FuelCapacityLoaderEventArgs(int idParam, int selectedIndex, double fuelValue)
        {
            IdParam = idParam;
            SelectedIndex = selectedIndex;
            FuelValue = fuelValue;
        }

        public int IdParam
        {
            get;
        }

        public int SelectedIndex
        {
            get;
        }

        public double FuelValue
        {
            get;
        }

        /// <summary>
        /// The constructor does not set it, so it stays null until someone holding the arguments
        /// assigns a value.
        /// </summary>
        public double? TankCapacity { get; set; }
    }
}
