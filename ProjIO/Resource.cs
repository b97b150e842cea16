/*
 * Holds one resource of the plan. Only Name notifies listeners when it is set; every other
 * property is a plain auto-property whose change raises no event. Project looks a resource up by
 * UID and adds it to a task's Resources from the assignments. RollUp prices assignment work with
 * its rate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ProjIO
{
    /// <summary>
    /// A resource of the plan. Its name raises PropertyChanged, so lists that show it follow an edit.
    /// </summary>
    public class Resource : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Name, written only through the setter so that each change raises the
        /// event.
        /// </summary>
        private string name;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            set
            {
                // The event is raised on every set, even when the new name equals the old one.
                name = value;
                // The null-conditional call skips raising the event when nothing has subscribed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name"));
            }
        }

        public int ID { get; set; }
        /// <summary>
        /// Assignments refer to a resource by this value through ResourceUID. GetResourceByUID
        /// returns the first resource with a matching UID, so a duplicate UID hides the later
        /// resource.
        /// </summary>
        public int UID { get; set; }
        public float ACWP { get; set; }
        public int AccrueAt { get; set; }
        public string ActiveDirectoryGUID { get; set; }
        public decimal ActualCost { get; set; }
        public decimal ActualOvertimeCost { get; set; }
        public TimeSpan ActualOvertimeWork { get; set; }
        public double ActualWork { get; set; }
        public string AssnOwner { get; set; }
        public string AssnOwnerGuid { get; set; }
        public DateTime AvailableFrom { get; set; }
        public DateTime AvailableTo { get; set; }
        public float BCWP { get; set; }
        public float BCWS { get; set; }
        public BookingType BookingType { get; set; }
        public float CV { get; set; }
        public bool CanLevel { get; set; }
        public string Code { get; set; }
        public decimal Cost { get; set; }
        /// <summary>
        /// Project.Rate falls back to CostPerUse and StandardRate only when Rates is empty. For
        /// example, a standard rate of 50, 8 hours of work and a per-use cost of 10 give an
        /// assignment cost of 410.
        /// </summary>
        public decimal CostPerUse { get; set; }
        public float CostVariance { get; set; }
        public DateTime CreationDate { get; set; }
        public string EmailAddress { get; set; }
        public DateTime Finish { get; set; }
        public string Group { get; set; }
        public string Hyperlink { get; set; }
        public string HyperlinkAddress { get; set; }
        public string HyperlinkSubAddress { get; set; }
        public bool IsEnterprise { get; set; }
        public bool IsGeneric { get; set; }
        public bool IsInactive { get; set; }
        public string MaterialLabel { get; set; }
        public float MaxUnits { get; set; }
        public string NTAccount { get; set; }
        public string Notes { get; set; }
        public decimal OvertimeCost { get; set; }
        public decimal OvertimeRate { get; set; }
        public TimeSpan OvertimeWork { get; set; }
        public float PeakUnits { get; set; }
        public int PercentWorkComplete { get; set; }
        public string Phonetics { get; set; }
        /// <summary>
        /// Starts empty. When it holds any entries, RollUp reads only the first, and later entries
        /// do not change a task's cost.
        /// </summary>
        public List<ResourceRate> Rates { get; set; } = new List<ResourceRate>();
        public TimeSpan RegularWork { get; set; }
        public decimal RemainingCost { get; set; }
        public decimal RemainingOvertimeCost { get; set; }
        public TimeSpan RemainingOvertimeWork { get; set; }
        public TimeSpan RemainingWork { get; set; }
        public float SV { get; set; }
        /// <summary>
        /// Read as a rate per hour, because RollUp multiplies it by the assignment's Work in total
        /// hours.
        /// </summary>
        public decimal StandardRate { get; set; }
        public DateTime Start { get; set; }
        public List<TimephasedDataType> TimephasedData { get; set; } = new List<TimephasedDataType>();
        public ResourceType Type { get; set; }
        public TimeSpan Work { get; set; }
        public int WorkGroup { get; set; }
        public float WorkVariance { get; set; }
    }
}
