/*
 * Routes both a single-record lookup and a criteria search to one of several item-related business
 * objects, chosen by the WhatToGet mode. LoadById reads the brand, model or merchandise id held in
 * this object, lets BlBrand, BlModel or BlMdseStructure load that record, and copies the names,
 * codes or descriptions back into this object's fields. LoadByCriteria takes this object's current
 * name, number, characteristic value, characteristic type and language fields as filters. It
 * passes them to the static LoadByCriteria of the chosen class and returns that DataSet. Both
 * calls switch on the mode, so it has to be set first.
 */
using System.Data;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
    /// <summary>
    /// BlItemSelBy 
    /// </summary>
    public class BlItemSelBy : LORROLIO.Support.BusinessLayer.LoadableBusinessObjectBase
    {
        #region Public types

        /// <summary>
        /// WhatToGetType
        /// </summary>
        public enum WhatToGetType
        {
            /// <summary>
            /// Brands
            /// </summary>
            Brands=0,
            /// <summary>
            /// Models
            /// </summary>
            Models=2,
            /// <summary>
            /// MDSENumbers
            /// </summary>
            Mdses=3,
            /// <summary>
            /// CharValues
            /// </summary>
            CharValues=4
        }
        #endregion
        #region Members
        /// <summary>
        /// Enum fields start at zero, so a new selector is in Brands mode until WhatToGet is
        /// assigned; the enum has no member with value 1.
        /// </summary>
        private WhatToGetType whattoget;
        /// <summary>
        /// Set to -1 in the constructor and read only by the Brands branch of LoadById; no property
        /// in this class assigns it.
        /// </summary>
        private int nBrandId;
        private string sBrandName;
        private string sBrandCode;
        /// <summary>
        /// Like nBrandId, starts at -1 and is read only by the Models branch of LoadById.
        /// </summary>
        private int nModelId;
        private string sModelName;
        /// <summary>
        /// Starts at -1, can be set through MdseId, and is the key for the Mdses branch of
        /// LoadById.
        /// </summary>
        private int nMdseId;
        private string sMdseNumber;
        private string sMdseDesc;
        private string sCharValue;
        /// <summary>
        /// Passed as a filter to every LoadByCriteria target; it is not changed by LoadById.
        /// </summary>
        private int nCharTypeId;
        /// <summary>
        /// Never initialised in the constructor, so it stays 0 until LanguageId is set; both the
        /// Mdses lookup and every criteria search receive it.
        /// </summary>
        private int nLanguageId;
        #endregion
        #region Public properties
        /// <summary>
        /// WhatToGet
        /// </summary>
        public WhatToGetType WhatToGet 
        { 
            get
            {
                return whattoget;
            }
            set
            {
                whattoget=value;
            }
        }
        /// <summary>
        /// Ctr item selected by
        /// </summary>
        public BlItemSelBy() : base() {
            // Only the three id keys get -1; the strings stay null and nCharTypeId and nLanguageId
            // stay 0, which a criteria search passes through as they are.
            nBrandId=-1;
            nModelId=-1;
            nMdseId=-1;
        }//BlItemSelBy()
        /// <summary>
        /// LanguageId
        /// </summary>
        public int LanguageId { get{return nLanguageId;} set{nLanguageId=value;} }
        /// <summary>
        /// MdseId
        /// </summary>
        public int MdseId { get{return nMdseId;} set{nMdseId=value;} }
        /// <summary>
        /// BrandName
        /// </summary>
        public string BrandName { get{return sBrandName;} set{sBrandName=value;} }
        /// <summary>
        /// BrandCode
        /// </summary>
        public string BrandCode { get{return sBrandCode;} set{sBrandCode=value;} }
        /// <summary>
        /// ModelName
        /// </summary>
        public string ModelName { get{return sModelName;} set{sModelName=value;} }
        /// <summary>
        /// MdseNumber
        /// </summary>
        public string MdseNumber { get{return sMdseNumber;} set{sMdseNumber=value;} }
        /// <summary>
        /// MdseDesc
        /// </summary>
        public string MdseDesc { get{return sMdseDesc;} set{sMdseDesc=value;} }
        /// <summary>
        /// CharValue
        /// </summary>
        public string CharValue { get{return sCharValue;} set{sCharValue=value;} }
        /// <summary>
        /// CharTypeId
        /// </summary>
        public int CharTypeId { get{return nCharTypeId;} set{nCharTypeId=value;} }
        #endregion
        #region LoadById
        /// <summary>
        /// LoadById()
        /// </summary>
        /// <returns></returns>
        public override bool LoadById() {
            // Each branch returns directly, so no case falls through; the result tells whether the
            // chosen object found its record.
            switch (whattoget) {
                case WhatToGetType.Brands: 
                {
                    BlBrand oBlBrand= new BlBrand();
                    // Only the brand id is handed over; the loaded name and code come back through
                    // the BlBrand properties.
                    oBlBrand.BrandId=nBrandId;
                    if (oBlBrand.LoadById()) {
                        sBrandName=oBlBrand.BrandName;
                        sBrandCode=oBlBrand.BrandCode;
                        return true;
                    }//if
                    else {
                        // On a miss the brand strings become empty rather than null, so readers of
                        // BrandName or BrandCode after a failed load get "" instead of null.
                        sBrandName=string.Empty;
                        sBrandCode=string.Empty;
                        return false;
                    }//else
                }//brands
                case WhatToGetType.Models: 
                {
                    BlModel oBlModel= new BlModel();
                    // Only ModelName is refreshed by a model load; brand and merchandise fields
                    // keep whatever they held.
                    oBlModel.ModelId=nModelId;
                    if (oBlModel.LoadById()) {
                        sModelName=oBlModel.ModelName;
                        return true;
                    }//if
                    else {
                        sModelName=string.Empty;
                        return false;
                    }//else
                }//models
                case WhatToGetType.Mdses:
                {
                    BlMdseStructure oBlMdseStructure= new BlMdseStructure();
                    oBlMdseStructure.MdseId=nMdseId;
                    // The merchandise lookup is the only branch that also hands over the language
                    // id, so LanguageId has to be set before loading in Mdses mode.
                    oBlMdseStructure.LanguageId=nLanguageId;
                    if (oBlMdseStructure.LoadById()) {
                        sMdseNumber=oBlMdseStructure.MdseNumber;
                        sMdseDesc=oBlMdseStructure.MdseDesc;
                        return true;
                    }//if
                    else {
                        // As in the other branches, a failed load leaves empty strings, not null,
                        // in the fields this mode fills.
                        sMdseNumber=string.Empty;
                        sMdseDesc=string.Empty;
                        return false;
                    }//else
                }//mdses
                case WhatToGetType.CharValues:
                {
                    // CharValues mode loads nothing and reports success at once; CharValue and
                    // CharTypeId keep the values the caller set.
                    return true;
                }
                // Reached only for a value outside the named members, for example
                // (WhatToGetType)1, and reports failure without touching any field.
                default:
                    return false;
            }//switch
        }//function LoadById()
        #endregion
        #region LoadByCriteria
        /// <summary>
        /// LoadByCriteria
        /// </summary>
        private  DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, bool IncludeDeleteds) {
            // All four branches pass the same argument list plus this object's language id; only
            // the target class differs, and each target returns its own DataSet.
            switch (whattoget) {
                case WhatToGetType.Brands:
                {
                    return BlBrand.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId, IncludeDeleteds);
                }//brands
                case WhatToGetType.Models:
                {
                    return BlModel.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId, IncludeDeleteds);
                }//models
                case WhatToGetType.Mdses:
                {
                    return BlMdseStructure.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId,	nLanguageId, IncludeDeleteds);
                }//mdses
                case WhatToGetType.CharValues: 
                {
                    return BlSkuCharValue.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId,	nLanguageId, IncludeDeleteds);
                }//charvals
                    
                // An undefined mode yields null instead of a DataSet, and both public overloads
                // hand that null straight to their caller.
                default:
                    return null;
            }//switch
        }//function LoadByCriteria()
        /// <summary>
        /// LoadByCriteria
        /// </summary>
        /// <returns></returns>
        public DataSet LoadByCriteria() {
            // The parameterless form excludes deleted records.
            return LoadByCriteria(false);
        }//LoadByCriteria()
        /// <summary>
        /// LoadByCriteria
        /// </summary>
        /// <returns></returns>
        public DataSet LoadByCriteria(bool IncludeDeleteds) {
            // The current property values become the filters, so a field left null or -1 goes to
            // the target class in that form; for example, BrandName "X" with every other field
            // unset searches on the brand name alone.
            return LoadByCriteria(sBrandName, sModelName, sMdseNumber, sCharValue, nCharTypeId, IncludeDeleteds);
        }//LoadByCriteria()
        #endregion
    }//class BlItemSelBy

}//namespace StoreManApp.BusinessLayer
