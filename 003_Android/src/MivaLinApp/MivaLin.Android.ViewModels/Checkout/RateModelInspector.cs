/*
 * Holds a star rating and a comment for feedback, raises change notices for stars, and serializes
 * both. The stars setter forces at least 0.5 while a comment is present, and typing a comment
 * while unrated sets five stars.
 */
using MvvmCross.ViewModels;
using System.Linq.Expressions;

namespace Shared
{
    public class RateModelInspector: MvxNotifyPropertyChanged, IRateModelInspector, ISerializable, IDeserializable<RateModelInspector>
    {
        private double _stars;

        public double stars
        {
            get
            {
                return _stars;
            }
            // The clamp checks the comment held now, so setRate tests the old comment, not the new
            // one; e.g. held comment "ok" and value 0 give 0.5.
            private set
            {
                if (value < 0.5  && !string.IsNullOrEmpty(comment)) 
                {
                    _stars = 0.5;
                    RaisePropertyChanged(()=> stars);
                }
                else 
                {
                    _stars = value;
                    RaisePropertyChanged(()=> stars);
                }
            }
        }

        public string comment { get; private set; }

        public void setRate(double stars, string comment) 
        {
            this.stars = stars;
            this.comment = comment;
        }

        public void setStars(double stars) 
        {
            this.stars = stars;
        }

        public void clear() 
        {
            this.comment = null;
            // The comment is cleared first, so the clamp does not turn this 0 into 0.5.
            this.stars = 0;
        }

        public void commentTextChanged(string comment) 
        {
            if (string.IsNullOrEmpty(comment))
            {
                this.comment = comment;
            }
            else 
            {
                // Only an unrated state is raised to five; e.g. 3 stars stays 3 when text is
                // typed.
                if (stars == 0) 
                {
                    stars = 5;
                    RaisePropertyChanged(() => stars);
                }
                this.comment = comment;
            }
        }

        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteDouble(stars);
            serializer.WriteString(comment);
        }

        /// <summary>
        /// Stars are read before the comment, so the clamp tests whatever comment was held before
        /// reading.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            stars = deserializer.ReadDouble();
            comment = deserializer.ReadString();
        }
    }
}
