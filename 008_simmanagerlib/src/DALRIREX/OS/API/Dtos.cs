/*
 * Defines the data contract types exchanged with the server as JSON: institution records, full
 * class session details, session search summaries, devices, and a generic paged result wrapper.
 * SimManager fills these from replies through JavaScriptSerializer, which matches public
 * properties by name and does not read the DataContract attributes. Those attributes and
 * Serializable matter only when the types go through DataContractSerializer or binary
 * serialization. Setting Namespace to an empty string drops the default contract namespace from
 * the XML form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DALRIREX.OS.API
{
    [Serializable]
    [DataContract(Name = "Institution", Namespace = "")]
    public class InstitutionDTO
    {
        /// <summary>
        /// With DataContractSerializer, members that have no Order are written first in
        /// alphabetical order, so these three come after them, in the order 1, 2, 3.
        /// </summary>
        [DataMember(Order = 1)]
        public Guid InstitutionId { get; set; }

        [DataMember(Order = 2)]
        public string InstitutionName { get; set; }

        /// <summary>
        /// This is a non-nullable Guid, so a reply that omits the parent leaves Guid.Empty here
        /// rather than null.
        /// </summary>
        [DataMember(Order = 3)]
        public Guid ParentInstitutionId { get; set; }

        [DataMember]
        public Guid OrganizationId { get; set; }

        [DataMember]
        public string OrganizationName { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string StateAbbreviation { get; set; }

        [DataMember]
        public string CountryName { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string ZipExt { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string PhoneExt { get; set; }
    }

    [Serializable]
    [DataContract(Name = "ClassSession", Namespace = "")]
    public class ClassSessionDTO
    {
        #region Properties
        /// <summary>
        /// The Key attribute marks SessionId as the identifying member for tools that read
        /// DataAnnotations. It has no effect on either serializer.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [DataMember]
        public Guid SessionId { get; set; }

        [DataMember]
        public string ClassName { get; set; }

        [DataMember]
        public Guid CourseId { get; set; }

        [DataMember]
        public int CourseVersion { get; set; }

        [DataMember]
        public Guid OrganizationNodeId { get; set; }

        [DataMember]
        public string CourseName { get; set; }

        [DataMember]
        public string CourseDescription { get; set; }

        [DataMember]
        public string ClassNotes { get; set; }

        [DataMember]
        public string LearningObjectives { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string AuthorBio { get; set; }

        [DataMember]
        public string Outline { get; set; }

        [DataMember]
        public string FormatDescription { get; set; }

        [DataMember]
        public string DevelopmentStatus { get; set; }

        [DataMember]
        public string CourseType { get; set; }

        [DataMember]
        public List<string> Resources { get; set; }
        #endregion

        /// <summary>
        /// Resources starts as an empty list, so a JavaScriptSerializer reply that omits it still
        /// yields a usable list. DataContractSerializer does not run this constructor, so on that
        /// path a missing Resources stays null.
        /// </summary>
        public ClassSessionDTO()
        {
            Resources = new List<string>();
        }
    }

    [Serializable]
    [DataContract(Name = "ClassSessionSearchResult", Namespace = "")]
    public class ClassSessionSearchResultDTO
    {
        #region Properties
        [DataMember]
        public Guid SessionId { get; set; }

        [DataMember]
        public string ClassName { get; set; }

        [DataMember]
        public Guid OrganizationNodeId { get; set; }

        [DataMember]
        public string CourseName { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }
        #endregion
    }

    [Serializable]
    [DataContract(Name = "Device", Namespace = "")]
    public class DeviceDTO
    {
        #region Properties
        [DataMember]
        public Guid DeviceId { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public int DeviceTypeId { get; set; }

        [DataMember]
        public decimal SoftwareVersion { get; set; }

        [DataMember]
        public Guid HardwareId { get; set; }

        [DataMember]
        public string Description { get; set; }
        #endregion
    }

    /// <summary>
    /// Wraps one page of results. RecordCount travels separately from Items and is never computed
    /// from Items.Count here, so the two can differ.
    /// </summary>
    [DataContract(Name = "SearchResult")]
    public class SearchResultDTO <T>
    {
        #region Properties
        [DataMember]
        public int RecordCount { get; set; }
        [DataMember]
        public List<T> Items { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creating Items here means a reply with no Items member still deserializes to an empty
        /// list instead of null.
        /// </summary>
        public SearchResultDTO()
        {
            Items = new List<T>();
        }

        /// <summary>
        /// The given list is stored by reference, not copied. Passing null leaves Items null.
        /// </summary>
        public SearchResultDTO(List<T> items)
        {
            this.Items = items;
        }
        #endregion

    }
}
