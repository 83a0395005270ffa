/*
 * Holds a challenge's text and image URL, both set once in the constructor and only read back
 * through the getters, since the class has no setters.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
    public class Challenge
    {

        // Atributos
        private String textChallenge;
        private String urlImageChallenge;


        public Challenge(String textChallenge, String urlImageChallenge)
        {
            this.textChallenge = textChallenge;
            this.urlImageChallenge = urlImageChallenge;
        }

        // Getters

        public String getTextChallenge()
        {
            return this.textChallenge;
        }
        public String getUrlImageChallenge()
        {
            return this.urlImageChallenge;
        }
    }
}
