/*
 * Copies another object's public fields into this save object's public fields of the same name, or
 * calls InitDefault when there is nothing to copy from.
 */
using System;
using System.Reflection;
using UnityEngine;

public class BaseSaveInfo
{
    public virtual void InitDefault()
    {
    }
    public void Fill(object data)
    {
        if (data == null)
        {
            InitDefault();
        }
        else
        {
            try
            {
                Type type = GetType();
                Type dataType = data.GetType();
                foreach (FieldInfo field in type.GetFields())
                {
                    FieldInfo fieldInfo = dataType.GetField(field.Name);
                    if (fieldInfo != null)
                    {
                        var value = fieldInfo.GetValue(data);
                        // A null value leaves the field as it was.
                        if (value != null)
                        {
                            // A double read into a float field is narrowed first, e.g. 0.5 becomes
                            // 0.5f, since SetValue throws on that mismatch.
                            if (field.FieldType == typeof(float) && value is double)
                            {
                                field.SetValue(this, Convert.ToSingle(value));
                            }
                            else
                            {
                                field.SetValue(this, value);

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing field ends the loop, and fields set before it keep their new values.
                Debug.LogError(ex.ToString());
            }
        }
    }
}
