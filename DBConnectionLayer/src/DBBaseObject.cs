/*
 * Maps subclass properties onto a database table through attributes. DBTableName on the class
 * names the table, DBKey marks the key property, and DBFieldName maps each property to a column.
 * Reload builds a SELECT from those attributes once, caches it in cmd and fields, and parses the
 * pipe-separated reply of the connector back into properties by type. Save inserts or updates by
 * building SQL text from every mapped property, then clears ChangedProperties and ends population
 * mode. SetProperty records changes only once IsPopulating is false, and OptiLock gates Reload
 * through IsObjectUpToDate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace DBConnectionLayer
{
    /// <summary>
    /// Base for mapped entities; raises PropertyChanged through NotifyPropertyChanged so bound
    /// views see values assigned through SetProperty.
    /// </summary>
    public abstract class DBBaseObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Connector used by the parameterless Save and Delete, by Reload and by the OptiLock
        /// checks; each instance creates its own in the constructor.
        /// </summary>
        public PARISConnector _connector;
        public bool UpdateChildFields;
        /// <summary>
        /// True from construction until a successful Save; while true, SetProperty still assigns
        /// values and raises PropertyChanged but records nothing in ChangedProperties.
        /// </summary>
        public bool IsPopulating;
        /// <summary>
        /// Property names in the same order as the columns in the cached SELECT list; Reload maps
        /// the i-th value of the reply to fields[i].
        /// </summary>
        private string[] fields;
        private string propNames;
        /// <summary>
        /// Cached SELECT text, where empty means Reload has not built it yet; the key value is
        /// formatted into it on first build, so later Reload calls reuse that same key.
        /// </summary>
        private string cmd = "";

        public DBBaseObject()
        {
            _connector = new PARISConnector();
            // Starts in population mode so values loaded into a new object are not recorded as
            // changes.
            IsPopulating = true;
        }

        //add optimistic locking
        public Int32 OptiLock { get; set; }
        /// <summary>
        /// Column name mapped to formatted new value, filled by SetProperty; a repeated change of
        /// the same column overwrites its entry, and a successful Save clears it.
        /// </summary>
        private Dictionary<string, string> ChangedProperties = new Dictionary<string, string>();

        public string OriginalTableName
        {
            get
            {
                try
                {
                    // Takes the first DBTableName on the class, inherited ones included; with
                    // none, indexing [0] throws and the catch returns null.
                    DBTableName tn = GetType().GetCustomAttributes(typeof(DBTableName), true)[0] as DBTableName;
                    return tn.dbtablename;
                }
                catch
                {
                    return null;
                }
            }
        }
        public string OriginalKeyField
        {
            get
            {
                try
                {
                    // Finds the first property carrying DBKey and returns its DBFieldName column
                    // name; if there is no key property or it has no DBFieldName, the exception
                    // makes the getter return null.
                    return (GetType().GetProperties().FirstOrDefault(v => v.GetCustomAttributes(typeof(DBKey), true).Length != 0).GetCustomAttributes(typeof(DBFieldName), true)[0] as DBFieldName).dbfieldname;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Unlike KeyValue there is no catch, so a missing DBKey property throws; the cast unboxes,
        /// so T must match the property type exactly, e.g. an int key read as long throws.
        /// </summary>
        public T GetKeyValue<T>()
        {
            return (T)GetType().GetProperties().FirstOrDefault(v => v.GetCustomAttributes(typeof(DBKey), true).Length != 0).GetValue(this, null);
        }
        public string KeyField
        {
            get
            {
                try
                {
                    // Returns the C# property name of the key, whereas OriginalKeyField returns
                    // its column name.
                    return GetType().GetProperties().FirstOrDefault(v => v.GetCustomAttributes(typeof(DBKey), true).Length != 0).Name;
                }
                catch
                {
                    return null;
                }
            }
        }
        public object KeyValue
        {
            get
            {
                try
                {
                    return GetType().GetProperties().FirstOrDefault(v => v.GetCustomAttributes(typeof(DBKey), true).Length != 0).GetValue(this, null);
                }
                catch
                {
                    return null;
                }
            }
        }
        public Type KeyType
        {
            get
            {
                try
                {
                    return GetType().GetProperties().FirstOrDefault(v => v.GetCustomAttributes(typeof(DBKey), true).Length != 0).PropertyType;
                }
                catch
                {
                    return null;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lazy loader for a referenced object: the first access loads it by key, and later
        /// accesses reload it in place only when reloadDirty is true. Any exception while loading
        /// or reloading leaves the field null.
        /// </summary>
        public void GetProperty<T>(ref T privateParam, object keyValue, bool reloadDirty) where T : DBBaseObject
        {
            try
            {
                if (privateParam == null)
                {
                    privateParam = DBLayer.GetObjectByKey<T>(keyValue, false);
                    
                }
                else
                {
                    if (reloadDirty)
                    {
                        privateParam.Reload(false);
                    }
                }
            }
            catch
            {
                privateParam = null;
            }            
        }

        public Object SetProperty<T>(String PropertyName, T value, ref T privateParam)
        {
            T obj = default(T);

            // Precondition: PropertyName names a public property of this type that carries
            // DBFieldName, otherwise the next line throws.
            PropertyInfo pi = GetType().GetProperties().FirstOrDefault(v => v.Name == PropertyName);

            String originalFieldName = (pi.GetCustomAttributes(typeof(DBFieldName), true)[0] as DBFieldName).dbfieldname;

            if (pi != null)
            {
                // Reads the current value through the property getter, so that getter must return
                // the same backing field passed as privateParam.
                obj = (T)pi.GetValue(this, null);

                // Compared by value through the helper; an unchanged value causes neither a record
                // nor a notification.
                bool changed = !Utils.GenericHelper.EqualsByValue(obj, value);

                // Records the change under the column name, not the property name, as text from
                // Utils.FormatStringByDataType; the two branches add a new entry or overwrite an
                // existing one.
                if (!ChangedProperties.ContainsKey(originalFieldName) && (changed) && !IsPopulating)
                {
                    ChangedProperties.Add(originalFieldName, Utils.FormatStringByDataType(value));
                }
                else if (ChangedProperties.ContainsKey(originalFieldName) && (changed) && !IsPopulating)
                {
                    ChangedProperties[originalFieldName] = Utils.FormatStringByDataType(value);
                }

                if (changed)
                {
                    // The backing field is assigned before notifying, so handlers that read the
                    // property see the new value.
                    privateParam = value;
                    NotifyPropertyChanged(PropertyName);
                }
            }

            // Returns the incoming value whether or not it was assigned.
            return value;
        }

        /// <summary>
        /// Compares only objects of exactly the same runtime type, so a subclass instance is
        /// unequal. Each public property is compared by its ToString text: two nulls match, null
        /// against a value does not, and decimals 1.0 and 1.00 give "1.0" and "1.00" and differ.
        /// </summary>
        public bool PropertiesEqual(Object comparisonObject)
        {
            Type viewmodelClass = GetType();           
            
            Type objectWithPropertiesClass = comparisonObject.GetType();
            if (viewmodelClass == objectWithPropertiesClass)
            {
                PropertyInfo[] propertiesToCompare = viewmodelClass.GetProperties();
                foreach (PropertyInfo property in propertiesToCompare)
                {
                    // Properties that are null on both sides are skipped.
                    if (viewmodelClass.GetProperty(property.Name).GetValue(this, null) != null ||
                        objectWithPropertiesClass.GetProperty(property.Name).GetValue(comparisonObject, null) != null)
                    {
                        if (viewmodelClass.GetProperty(property.Name).GetValue(this, null) == null ||
                            objectWithPropertiesClass.GetProperty(property.Name).GetValue(comparisonObject, null) == null ||
                            viewmodelClass.GetProperty(property.Name).GetValue(this, null).ToString() != objectWithPropertiesClass.GetProperty(property.Name).GetValue(comparisonObject, null).ToString())
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }        

            return true;
        }

        /// <summary>
        /// Returns early when IsObjectUpToDate reports the stored row version matches; that check
        /// returns true whenever OptiLock is 0, so such an object does not query here.
        /// </summary>
        public virtual void Reload(bool deep)
        {
            if (IsObjectUpToDate())
            {
                return;
            }

            // Builds the column list and the matching property list once per instance, from
            // properties carrying DBFieldName in reflection order.
            if (cmd == "")
            {
                PropertyInfo[] objProperties = GetType().GetProperties();
                foreach (PropertyInfo pi in objProperties)
                {
                    object[] att = pi.GetCustomAttributes(typeof(DBFieldName), true);
                    if (att.Length != 0)
                    {
                        DBFieldName f = att[0] as DBFieldName;
                        cmd += string.Format("{0},", f.dbfieldname);
                        propNames += string.Format("{0},", pi.Name);
                    }
                }
                // E.g. columns Id and Name give cmd "Id,Name" and fields ["Id","Name"], then the
                // text SELECT Id,Name FROM table WHERE key=value.
                cmd = cmd.TrimEnd(",".ToCharArray());
                propNames = propNames.TrimEnd(",".ToCharArray());
                fields = propNames.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                cmd = string.Format("SELECT {0} FROM {1} WHERE {2}={3}", cmd, OriginalTableName, OriginalKeyField, KeyValue);
            }

            // The reply is read as one row of values separated by '|', in the same order as
            // fields, after newline characters at both ends are trimmed.
            string temp = _connector.ExecuteCommend("EXE_ME", cmd);  
            temp = temp.Trim(Environment.NewLine.ToCharArray());

            string[] values = temp.Split(new string[] { "|" }, StringSplitOptions.None);

            // Each returned value is converted according to the type of the matching property.
            for (int i = 0; i < values.Length; i++)
            {
                PropertyInfo pi = GetType().GetProperty(fields[i]);
                try
                {
                    // DateTime.Parse here, and Convert.ToDecimal below, use the current culture.
                    if (pi.PropertyType == typeof(DateTime))
                    {
                        pi.SetValue(this, DateTime.Parse(values[i]), null);
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        pi.SetValue(this, (values[i] == "1" ? true : false), null);
                    }
                    else if (pi.PropertyType == typeof(decimal))
                    {
                        string tempValue = "0";
                        // Normalises the separator to the current culture's currency separator
                        // before Convert.ToDecimal, e.g. "12.50" becomes "12,50" under a comma
                        // culture; for any other separator tempValue stays "0".
                        switch (NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
                        {
                            case ",":
                                tempValue = values[i].Replace(".", ",");
                                break;
                            case ".":
                                tempValue = values[i].Replace(",", ".");
                                break;
                            default:
                                break;
                        }
                        pi.SetValue(this, Convert.ToDecimal(tempValue), null);
                    }
                    else if (typeof(DBBaseObject).IsAssignableFrom(pi.PropertyType) && deep)
                    {
                        DBBaseObject obj = pi.GetValue(this, null) as DBBaseObject;
                        if (obj != null)
                        {
                            obj.Reload(deep);
                        }
                    }
                    else
                    {
                        // Converts to the underlying type of a Nullable, e.g. "5" into int for an
                        // int? property.
                        pi.SetValue(this, Convert.ChangeType(values[i], Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType), null);
                    }
                }
                catch
                {
                    // Any parse or conversion failure sets the property to null; for a
                    // non-nullable value type, reflection assigns that type's default value
                    // instead.
                    pi.SetValue(this, null, null);
                }
            }
        }


        public virtual object Save()
        {
            // Saves through this object's own connector.
            return Save(_connector);
        }
        /// <summary>
        /// Checks obj's key and OptiLock against a row of this object's table, querying only when
        /// this object's OptiLock is nonzero.
        /// </summary>
        private bool IsObjectUpToDate(DBBaseObject obj)
        {
            string cmd = "SELECT Convert(int, OptiLock) FROM {0} WHERE {1}={2}";

            if (this.OptiLock != 0)
            {  
                cmd = string.Format(cmd, OriginalTableName, obj.OriginalKeyField, obj.KeyValue);

                string temp = _connector.ExecuteCommend("EXE_ME", cmd);

                return (temp.Trim(Environment.NewLine.ToCharArray()) == obj.OptiLock.ToString());
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Compares the OptiLock stored in the row, read as int, with the in-memory value as text,
        /// e.g. stored 1234 and OptiLock 1234 give true; a zero OptiLock counts as up to date
        /// without a query.
        /// </summary>
        public bool IsObjectUpToDate()
        {
            string cmd = "SELECT Convert(int, OptiLock) FROM {0} WHERE {1}={2}";

            if (this.OptiLock != 0)
            {
                cmd = string.Format(cmd, OriginalTableName, OriginalKeyField, KeyValue);

                string temp = _connector.ExecuteCommend("EXE_ME", cmd);

                return (temp.Trim(Environment.NewLine.ToCharArray()) == OptiLock.ToString());
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Inserts when the key value is zero or less, otherwise updates every mapped column.
        /// Returns the key as int on success, or null when the table attribute is missing, no new
        /// key was obtained, or the reply contains ERROR.
        /// </summary>
        public virtual object Save(PARISConnector connector)
        {
            int newKey = 0;
            DBTableName tn = null;
            bool autoGen = false;

            PropertyInfo keyPropInfo = null;        
            
            Dictionary<string, string> spParams = new Dictionary<string, string>();
            string keyField = string.Empty;
            int kfValue = 0; //key field value

            object[] att_Table = GetType().GetCustomAttributes(typeof(DBTableName), true);
            if (att_Table.Length == 0)
            {
                return null;
            }
            tn = att_Table[0] as DBTableName;

            PropertyInfo[] objProperties = GetType().GetProperties();  
            foreach (PropertyInfo pi in objProperties)
            {
                // Only the first property carrying DBKey is used as the key.
                if (keyField == string.Empty)
                {
                    object[] att_Key = pi.GetCustomAttributes(typeof(DBKey), true);
                    if (att_Key.Length != 0)
                    {
                        keyPropInfo = pi;
                        DBKey k = att_Key[0] as DBKey;
                        autoGen = k.autogen;
                        keyField = pi.Name;
                        // Key values go through Convert.ToInt32, so key properties must hold
                        // numeric values.
                        kfValue = Convert.ToInt32(pi.GetValue(this, null));
                        if (kfValue == 0)
                        {
                            if (autoGen)
                            {
                                kfValue = -1;
                            }
                            else
                            {
                                try
                                {
                                    // Asks the connector for the next key of the table; a failure
                                    // or a zero reply leaves newKey 0 and aborts the save.
                                    newKey = Convert.ToInt32(connector.ExecuteCommend("NEWID", tn.dbtablename));
                                }
                                catch
                                {
                                }
                                if (newKey == 0)
                                {
                                    return null;
                                }

                                // kfValue stays 0 so the insert path still runs, now with the key
                                // property holding newKey.
                                pi.SetValue(this, Convert.ChangeType(newKey, pi.PropertyType), null);
                            }

                        }
                    }
                }
            }

            string myFields = string.Empty;

            foreach (PropertyInfo pi in objProperties)
            {
                object[] att_Field = pi.GetCustomAttributes(typeof(DBFieldName), true);
                if (att_Field.Length != 0)
                {
                    String propValue = "";
                    DBFieldName f = att_Field[0] as DBFieldName;
                    
                    // Swaps keyField from the property name to its column name so it can be
                    // matched against the spParams keys later.
                    if (pi.Name == keyField)
                    {
                        keyField = f.dbfieldname;
                    }

                    
                    // Each branch turns the value into SQL literal text; strings are quoted with
                    // embedded quotes doubled, e.g. O'Brien becomes 'O''Brien'.
                    if (pi.PropertyType == typeof(string))
                    {
                        string textValue = pi.GetValue(this, null) == null ? string.Empty : pi.GetValue(this, null).ToString();

                        object[] att_Translate = pi.GetCustomAttributes(typeof(Transliterate), true);
                        if (att_Translate.Length != 0)
                        {
                            // Properties marked Transliterate pass through
                            // DBLayer.TransliterationTable first, and a null result becomes empty.
                            textValue = Utils.Transliterate(textValue, DBLayer.TransliterationTable) ?? string.Empty;
                        }

                        propValue = string.Format("'{0}'", textValue.Replace("'", "''"));
                    }
                    else if (pi.PropertyType == typeof(DateTime))
                    {
                        DateTime dt = Convert.ToDateTime(pi.GetValue(this, null));
                        // DateTime.MinValue stands for no date and is written as the SqlDateTime
                        // null text; other dates are written to the minute in yyyy-MM-dd HH:mm
                        // form, dropping seconds.
                        if (dt == DateTime.MinValue)
                        {
                            propValue = string.Format("{0}", SqlDateTime.Null.ToSqlString());
                        }
                        else
                        {
                            propValue = string.Format("'{0}'", dt.ToString("yyyy-MM-dd HH:mm"));
                        }
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        bool bl = (bool)pi.GetValue(this, null);
                        propValue = bl ? "1" : "0";
                    }
                    else if (pi.PropertyType == typeof(decimal))
                    {
                        // Writes decimals with a dot as separator for either current-culture
                        // separator; for any other separator propValue stays empty.
                        switch (NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
                        {
                            case ",":
                                propValue = pi.GetValue(this, null).ToString().Replace(",", ".");
                                break;
                            case ".":
                                propValue = pi.GetValue(this, null).ToString().Replace(",", ".");
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Remaining types use invariant-culture text, and null becomes the
                        // SqlDateTime null text.
                        propValue = pi.GetValue(this, null) == null ? string.Format("{0}", SqlDateTime.Null.ToSqlString()) : Convert.ToString(pi.GetValue(this, null), CultureInfo.InvariantCulture);
                    }

                    // spParams is keyed by column name, so two properties mapped to the same
                    // column make Add throw.
                    spParams.Add(f.dbfieldname, propValue);
                    myFields += string.Format("@{0}={1},", f.dbfieldname, propValue);
                }
            }

            // Drops the trailing comma; with no DBFieldName properties myFields is empty and
            // Substring throws.
            myFields = myFields.Substring(0, myFields.Length - 1);

            string sr = "0";
            if (kfValue <= 0)
            {                
                string insFields = string.Empty;
                string insValues = string.Empty;
                foreach (KeyValuePair<string, string> kvp in spParams)
                {
                    if (!(kvp.Key == keyField && autoGen))
                    {
                        insFields += kvp.Key + ",";
                        insValues += kvp.Value + ",";
                    }
                }

                //Remove last ","
                insFields = insFields.Substring(0, insFields.Length - 1);
                // Same trimming as the field list; the two lists stay aligned because both skip
                // the same entries.
                insValues = insValues.Substring(0, insValues.Length - 1);

                ////Main Insert String
                myFields = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tn.dbtablename, insFields, insValues);  

                // For fetched keys the INSERT runs directly, and kfValue takes the key obtained
                // earlier.
                if (!autoGen)
                {
                    kfValue = newKey;
                    sr = connector.ExecuteCommend("EXE_ME", myFields);
                    if (sr.Contains("ERROR"))
                    {
                        return null;
                    }
                }
                else
                {
                    sr = connector.ExecuteCommend("AUTO_INS", "'" + myFields.Replace("'", "''") + "'");
                    if (sr.Contains("ERROR"))
                    {
                        return null;
                    }
                    kfValue = Convert.ToInt32(sr.Replace(Environment.NewLine, string.Empty));
                } 

                if (keyPropInfo != null)
                {
                    // Writes the final key back into the key property.
                    keyPropInfo.SetValue(this, Convert.ChangeType(kfValue, keyPropInfo.PropertyType), null);
                }

                // Only newly inserted objects are added to DBGlobalCache here.
                DBGlobalCache.Add<DBBaseObject>(this);
            }
            else
            {
                //Update String

                String qrStr = String.Empty;
                foreach (KeyValuePair<string, string> kvp in spParams)
                {
                    if (!(kvp.Key == keyField && autoGen))
                    {
                        qrStr += kvp.Key + "=" + kvp.Value + ",";
                    }
                }
                qrStr = qrStr.Substring(0, qrStr.Length - 1);


                ////Main Update String
                myFields = string.Format("UPDATE {0} SET {1} WHERE {2}={3}", tn.dbtablename, qrStr, keyField, kfValue);

                sr = connector.ExecuteCommend("EXE_ME", myFields);
            }
            if (sr.Contains("ERROR"))
            {
                return null;
            }
            // On success the change record is cleared and population mode ends, so later
            // SetProperty calls are recorded.
            ChangedProperties.Clear();
            IsPopulating = false;
            return kfValue;  
        }

        /// <summary>
        /// Builds an UPDATE from ChangedProperties only, leaving out the key column and using the
        /// key value in the WHERE clause.
        /// </summary>
        private string BuildUpdateString()
        {
            //Main Update String
            string t = "UPDATE {0} SET {1} WHERE {2}={3}";
            string vals = "";

            foreach (KeyValuePair<string, string> kvp in ChangedProperties)
            {                     

                if (kvp.Key != OriginalKeyField)
                {
                    string temp = kvp.Value;
                    // A value starting with two quotes loses all leading and trailing quotes and
                    // is quoted once again, e.g. ''abc'' becomes 'abc'.
                    if (temp.StartsWith("''"))
                    {
                        temp = temp.Trim("'".ToCharArray());
                        temp = "'" + temp + "'";
                    }

                    vals += string.Format("{0}={1},", kvp.Key, temp);
                }
            }

            vals = vals.TrimEnd(",".ToCharArray());
            t = string.Format(t, OriginalTableName, vals, OriginalKeyField, KeyValue);
            return t;
        }


        //Delete Object from database
        public virtual bool Delete()
        {
            return Delete(_connector);
        }
        /// <summary>
        /// Deletes by key column and key value, and removes the object from DBGlobalCache whatever
        /// the reply; returns true only when the reply with newlines removed is exactly "1".
        /// </summary>
        public virtual bool Delete(PARISConnector connector)
        {
            string keyField = OriginalKeyField;
            Object kfValue = KeyValue;

            // if keyfield or key value is missing abort the function
            if (keyField == "" || kfValue == null)
            {
                return false;
            }

            // Get the table name
            object[] att_Table = GetType().GetCustomAttributes(typeof(DBTableName), true);
            if (att_Table.Length == 0)
            {
                return false;
            }

            DBTableName tn = att_Table[0] as DBTableName;
            string deleteQuery = string.Format("DELETE FROM {0} WHERE {1}={2}", tn.dbtablename, keyField, kfValue);

            String deleteStatus = connector.ExecuteCommend("EXE_ME", deleteQuery);

            DBGlobalCache.Remove(this);
            return deleteStatus.Replace(Environment.NewLine, "") == "1";
        }

        public bool IsDirty { get; set; }  

        /// <summary>
        /// Adds an OptiLock TIMESTAMP column when the table lacks one, but only for classes
        /// deriving directly from DBBaseObject; returns an empty string unless the class has no
        /// table attribute.
        /// </summary>
        public String CheckMyFields()
        {
            if (OriginalTableName == null)
            {
                return "No DBTableName attribute defined";
            }

            PARISConnector connector = new PARISConnector();
            string countQuery = string.Format("select count(*) FROM INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='{0}' and COLUMN_NAME='OptiLock'", OriginalTableName);
            
            string countExisting = _connector.ExecuteCommend("EXE_ME", countQuery);

            if (countExisting.Trim(Environment.NewLine.ToCharArray()) == "0" && GetType().BaseType == typeof(DBBaseObject))
            {
                connector.ExecuteCommend("EXE_ME", string.Format("ALTER TABLE {0} ADD OptiLock TIMESTAMP", OriginalTableName));
            }
            return "";
        }

        /// <summary>
        /// Builds a text report with a table line, then one line per DBFieldName column marked OK
        /// or MISSING; ShowOnlyMissingItems lists only the missing ones, and columns are not
        /// checked when the table count is 0.
        /// </summary>
        public String CheckTableExist(Boolean ShowOnlyMissingItems)
        {
            string tn = OriginalTableName;
            string ergebnis = "->TABLE: " + tn;
            
            const string tableExists = "select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME='{0}' and TABLE_CATALOG='SSTDB2'";
            const string fieldExists = "select case when exists(select * from sys.columns where Name = N'{0}' and Object_ID = Object_ID(N'{1}')) then 1 else 0 end";

            if (OriginalTableName == null)
            {
                return "No DBTableName attribute defined";
            }

            PARISConnector connector = new PARISConnector();
            
            string tableCount = connector.ExecuteCommend("EXE_ME", string.Format(tableExists, tn)); 

            if (tableCount.Replace(Environment.NewLine, "") == "0")
            {
                ergebnis += "   --> !!TABLE NOT EXISTING!!";
            }
            else
            {

                PropertyInfo[] myProperties = GetType().GetProperties();
                foreach (PropertyInfo pi in myProperties)
                {
                    object[] att = pi.GetCustomAttributes(typeof(DBFieldName), true);
                    // A property may carry several DBFieldName attributes, and each one is
                    // checked.
                    foreach (object o in att)
                    {
                        DBFieldName f = o as DBFieldName;

                        string cmd = string.Format(fieldExists, f.dbfieldname, tn);

                        String fieldFound = connector.ExecuteCommend("EXE_ME", cmd);

                        // A reply other than "1" or "0" adds no line for that column.
                        if (fieldFound.Replace(Environment.NewLine, "") == "1" && !ShowOnlyMissingItems)
                        {
                            ergebnis += Environment.NewLine + "   -->" + f.dbfieldname + ": OK";
                        }
                        else if(fieldFound.Replace(Environment.NewLine, "") == "0")
                        {
                            ergebnis += Environment.NewLine + "   -->" + f.dbfieldname + ": !!MISSING!!";
                        }
                    }
 
                }
            }
            return ergebnis;
        }
    }
}
