/*
 * Holds one KregSammansattUndersokning record as a change-notifying model. Each property setter
 * compares the incoming value with its backing field and returns early on a match; otherwise it
 * stores the value and raises PropertyChanged with the property's name. Scalar id properties sit
 * beside reference properties to related objects, and Newtonsoft JSON skips the six Adw*
 * references. SammansattIdentifiering is rebuilt from Namn and Ar on every read, so the setters of
 * those two also announce it. The constructor sets a starting status and empty collections before
 * any subscriber can attach.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;
using KREG.Common.Enums;

namespace KREG.Models
{
    public class KregSammansattUndersokning : INotifyPropertyChanged
    {
        /// <summary>
        /// Getters read these fields and only the setters write them, so assigning a field directly
        /// inside the class would skip the change notification.
        /// </summary>
        private int _id;
        private int? _kulId;
        private string _namn;
        private int _prioritet;
        private PlannedUndersokningStatus _status;
        private Undersokningstyp _undersokningstyp;
        private int? _ar;
        private int? _adwFiskeMallId;
        private int? _syfteId;
        private int? _upphovsrattId;
        private int? _adwPersonKontrollantId;
        private int? _progId;
        /// <summary>
        /// Unlike the nullable ids around it, this is a plain int, so an unset value reads as 0
        /// rather than null.
        /// </summary>
        private int _planeratAvPersonId;
        private ICollection<KregFiskeSammanasattUndersokning> _kregFiskeSamannasattUndersokning;
        private ICollection<KregKommentar> _kregKommentarer;
        private AdwFiskeMall _adwFiskeMall;
        private AdwSyfte _adwSyfte;
        private AdwProgram _adwProgram;
        private AdwPerson _adwPersonUpphovsrätt;
        private AdwPerson _adwPersonKontrollant;
        private AdwPerson _adwPlaneratAvPerson;
        private KregIndividProv _kregIndividProv;
        private KregKvalitetsblankettSammansattUndersokning _kregKvalitetsblankettSammansattUndersokning;

        /// <summary>
        /// [field: NonSerialized] puts the attribute on the delegate field generated behind the
        /// event, so binary serialization leaves out the list of subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int Id
        {
            get => _id;
            set
            {
                // The early return keeps a repeated assignment of the same value from raising
                // PropertyChanged, so bound listeners do not react to writes that change nothing.
                if (_id == value)
                    return;
                _id = value;
                NotifyPropertyChanged(nameof(Id));
            }
        }

        public int? KulId
        {
            get => _kulId;
            set
            {
                // Lifted == on int? treats two nulls as equal, so setting null over null raises
                // nothing, while setting null over 0 does raise a notice.
                if (_kulId == value)
                    return;
                _kulId = value;
                NotifyPropertyChanged(nameof(KulId));
            }
        }

        public string Namn
        {
            get => _namn;
            set
            {
                // string == compares contents, so assigning an equal but separate string instance
                // raises no event.
                if (_namn == value)
                    return;

                _namn = value;
                // The field is already updated at this point, so a listener reacting to the
                // SammansattIdentifiering notice reads the new name; without this line, bindings
                // to the computed label would keep showing the old text.
                NotifyPropertyChanged(nameof(SammansattIdentifiering));
                NotifyPropertyChanged(nameof(Namn));
            }
        }

        public int Prioritet
        {
            get => _prioritet;
            set
            {
                if (_prioritet == value)
                    return;

                _prioritet = value;
                NotifyPropertyChanged(nameof(Prioritet));
            }
        }

        public PlannedUndersokningStatus Status
        {
            get => _status;
            set
            {
                if (_status == value)
                    return;

                _status = value;
                NotifyPropertyChanged(nameof(Status));
            }
        }

        public Undersokningstyp Undersokningstyp
        {
            get => _undersokningstyp;
            set
            {
                if (_undersokningstyp == value)
                    return;

                _undersokningstyp = value;
                NotifyPropertyChanged(nameof(Undersokningstyp));
            }
        }

        public int? Ar
        {
            get => _ar;
            set
            {
                if (_ar == value)
                    return;

                _ar = value;
                // As in Namn, Ar feeds SammansattIdentifiering, which has no setter of its own
                // that could announce the change.
                NotifyPropertyChanged(nameof(SammansattIdentifiering));
                NotifyPropertyChanged(nameof(Ar));

            }
        }

        public int? AdwFiskeMallId
        {
            get => _adwFiskeMallId;
            set
            {
                if (_adwFiskeMallId == value)
                    return;

                _adwFiskeMallId = value;
                NotifyPropertyChanged(nameof(AdwFiskeMallId));
            }
        }

        public int? SyfteId
        {
            get => _syfteId;
            set
            {
                if (_syfteId == value)
                    return;

                _syfteId = value;
                NotifyPropertyChanged(nameof(SyfteId));
            }
        }

        public int? UpphovsrattId
        {
            get => _upphovsrattId;
            set
            {
                if (_upphovsrattId == value)
                    return;

                _upphovsrattId = value;
                NotifyPropertyChanged(nameof(UpphovsrattId));
            }
        }

        public int? AdwPersonKontrollantId
        {
            get => _adwPersonKontrollantId;
            set
            {
                if (_adwPersonKontrollantId == value)
                    return;

                _adwPersonKontrollantId = value;
                NotifyPropertyChanged(nameof(AdwPersonKontrollantId));
            }
        }

        public int? ProgId
        {
            get => _progId;
            set
            {
                if (_progId == value)
                    return;

                _progId = value;
                NotifyPropertyChanged(nameof(ProgId));
            }
        }


        public int PlaneratAvPersonId
        {
            get => _planeratAvPersonId;
            set
            {
                if (_planeratAvPersonId == value)
                    return;
                _planeratAvPersonId = value;
                NotifyPropertyChanged(nameof(PlaneratAvPersonId));
            }
        }

        public virtual ICollection<KregFiskeSammanasattUndersokning> KregFiskeSamannasattUndersokning
        {
            get => _kregFiskeSamannasattUndersokning;
            set
            {
                // object.Equals checks reference identity and nulls first, then calls the instance
                // Equals; List<T> does not override that. Assigning a new list with the same items
                // still notifies, while adding or removing items in the existing list raises
                // nothing here.
                if (Equals(_kregFiskeSamannasattUndersokning, value))
                    return;

                _kregFiskeSamannasattUndersokning = value;
                NotifyPropertyChanged(nameof(KregFiskeSamannasattUndersokning));
            }
        }

        public virtual ICollection<KregKommentar> KregKommentarer
        {
            get => _kregKommentarer;
            set
            {
                if (Equals(_kregKommentarer, value))
                    return;

                _kregKommentarer = value;
                NotifyPropertyChanged(nameof(KregKommentarer));
            }
        }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft from writing or reading this reference, leaving
        /// AdwFiskeMallId as the scalar link in JSON.
        /// </summary>
        [JsonIgnore]
        public virtual AdwFiskeMall AdwFiskeMall
        {
            get => _adwFiskeMall;
            set
            {
                if (Equals(_adwFiskeMall, value))
                    return;

                _adwFiskeMall = value;
                NotifyPropertyChanged(nameof(AdwFiskeMall));
            }
        }

        [JsonIgnore]
        public virtual AdwSyfte AdwSyfte
        {
            get => _adwSyfte;
            set
            {
                if (Equals(_adwSyfte, value))
                    return;

                _adwSyfte = value;
                NotifyPropertyChanged(nameof(AdwSyfte));
            }
        }

        [JsonIgnore]
        public virtual AdwProgram AdwProgram
        {
            get => _adwProgram;
            set
            {
                if (Equals(_adwProgram, value))
                    return;

                _adwProgram = value;
                NotifyPropertyChanged(nameof(AdwProgram));
            }
        }

        /// <summary>
        /// The same JsonIgnore rule applies to all three AdwPerson references here and below.
        /// </summary>
        [JsonIgnore]
        public virtual AdwPerson AdwPersonUpphovsrätt
        {
            get => _adwPersonUpphovsrätt;
            set
            {
                if (Equals(_adwPersonUpphovsrätt, value))
                    return;

                _adwPersonUpphovsrätt = value;
                NotifyPropertyChanged(nameof(AdwPersonUpphovsrätt));
            }
        }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonKontrollant
        {
            get => _adwPersonKontrollant;
            set
            {
                if (Equals(_adwPersonKontrollant, value))
                    return;

                _adwPersonKontrollant = value;
                NotifyPropertyChanged(nameof(AdwPersonKontrollant));
            }
        }

        [JsonIgnore]
        public virtual AdwPerson AdwPlaneratAvPerson
        {
            get => _adwPlaneratAvPerson;
            set
            {
                if (Equals(_adwPlaneratAvPerson, value))
                    return;

                _adwPlaneratAvPerson = value;
                NotifyPropertyChanged(nameof(AdwPlaneratAvPerson));
            }
        }

        /// <summary>
        /// Unlike the Adw* references above, this reference and the next carry no JsonIgnore.
        /// </summary>
        public virtual KregIndividProv KregIndividProv
        {
            get => _kregIndividProv;
            set
            {
                if (Equals(_kregIndividProv, value))
                    return;

                _kregIndividProv = value;
                NotifyPropertyChanged(nameof(KregIndividProv));
            }
        }

        public virtual KregKvalitetsblankettSammansattUndersokning KregKvalitetsblankettSammansattUndersokning
        {
            get => _kregKvalitetsblankettSammansattUndersokning;
            set
            {
                if (Equals(_kregKvalitetsblankettSammansattUndersokning, value))
                    return;

                _kregKvalitetsblankettSammansattUndersokning = value;
                NotifyPropertyChanged(nameof(KregKvalitetsblankettSammansattUndersokning));
            }
        }

        /// <summary>
        /// NotMapped keeps this computed value out of the database mapping; it has no backing field
        /// and is rebuilt on each read.
        /// </summary>
        [NotMapped]
        public string SammansattIdentifiering
        {
            get
            {
                // Example: Namn "A" and Ar 12 give "A, 12". Ar is an int? passed to
                // Append(object), so a null year appends nothing, giving "A, ". A null Namn also
                // appends nothing, and both null give ", ".
                var builder = new StringBuilder();
                builder.Append(Namn);
                builder.Append(", ");
                builder.Append(Ar);
                return builder.ToString();
            }
        }

        public KregSammansattUndersokning()
        {
            // Assigning through the properties does raise PropertyChanged, but no handler can be
            // attached yet, so nothing observes these starting values.
            Status = PlannedUndersokningStatus.UnderArbete;
            // Starting with empty lists lets callers add items without a null check, unless
            // something later assigns null.
            KregFiskeSamannasattUndersokning = new List<KregFiskeSammanasattUndersokning>();
            KregKommentarer = new List<KregKommentar>();
        }

        /// <summary>
        /// Protected so subclasses can raise notices for their own properties; the null-conditional
        /// call makes it do nothing when no handler has subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
