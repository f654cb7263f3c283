/*
 * Bindable row for one entry: Data, Standard and Comments raise PropertyChanged when set, while
 * IsDirty is a plain flag EntriesPM uses to tell loaded rows from added or edited ones. Identity
 * is the pair of Data and Standard: ID joins them, and Equals compares IDs.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

using FendeVel.Unity.Common.Objects;

public class EntryPM : FendeVel.Unity.Common.Objects.IEntity, INotifyPropertyChanged
{
    /// <summary>
    /// Choices offered for Standard; set only by the four-argument constructor and null otherwise.
    /// </summary>
    public IEnumerable Standards { get; private set; }
    private String data;
    public string Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
            FirePropertyChanged("Data");
        }
    }

    private String standard;
    public string Standard
    {
        get
        {
            return standard;
        }
        set
        {            
            // Null and unchanged values are ignored and raise no notification, unlike Data and
            // Comments.
            if (standard != value && value != null)
            {
                standard = value;
                FirePropertyChanged("Standard");
            }       
        }
    }

    private String comments;
    public string Comments
    {
        get
        {
            return comments;
        }
        set
        {
            comments = value;
            FirePropertyChanged("Comments");
        }
    }

    bool isDirty;
    public bool IsDirty
    {
        get
        {
            return isDirty;
        }
        set
        {
            isDirty = value;
        }
    }

    /// <summary>
    /// Fields are written directly, so construction raises no PropertyChanged and skips the
    /// Standard null check.
    /// </summary>
    public EntryPM(string Data, string Standard, string Comments, IEnumerable standards)
        : base()
    {
        this.data = Data;
        this.standard = Standard;
        this.comments = Comments;
        this.isDirty = false;
        this.Standards = standards;
    }

    public EntryPM(string Data, string Standard, string Comments)
        : base()
    {
        this.data = Data;
        this.standard = Standard;
        this.comments = Comments;
        this.isDirty = false;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    void FirePropertyChanged(string name)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }

    public string Name
    {
        get
        {
            return this.data;
        }
    }

    public string Type
    {
        get
        {
            return "Entry";
        }
    }

    public string ID
    {
        get
        {
            // e.g. Data "Mr" with Standard "S1" gives "Mr.S1".
            return this.data + "." + this.standard;
        }
    }

    public override bool Equals(object obj)
    {
        if (!(obj is EntryPM))
        {
            return false; ;
        }

        // Equal when IDs match, whatever the comments or IsDirty flags.
        return ((EntryPM)obj).ID == this.ID;
    }
}

}
