/*
 * Wrappers that keep a float, an int or a string in memory only in XOR-masked form, each with its
 * own random key picked at construction. SetValue masks a new value with the same key, and
 * GetValue reverses the mask. CryptFloat and CryptInt are structs, so copying one copies both the
 * key and the masked value, while CryptString instances are shared by reference.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Briletro
{
    public struct CryptFloat
    {

        private int _value;
        private int _key;

        public CryptFloat(float value)
        {
            // Random.Range with int arguments excludes the upper bound, so the key lies between 0
            // and Int32.MaxValue - 1 and its sign bit is always clear.
            _key = UnityEngine.Random.Range(0, System.Int32.MaxValue);
            _value = Encrypt(value, _key);

        }
        public void SetValue(float value)
        {
            _value = Encrypt(value, _key);
        }
        public float GetValue()
        {
            return Decrypt(_value, _key);
        }
        /// <summary>
        /// The float goes through FloatInt, and the XOR is applied to the integer form that it
        /// yields. Decrypt does these steps in reverse, and because XOR with one key twice cancels,
        /// the original bits come back.
        /// </summary>
        public static int Encrypt(float value, int key)
        {
            FloatInt floatInt = new FloatInt();

            floatInt.f = value;
            return floatInt.i ^ key;
        }

        public static float Decrypt(int value, int key)
        {
            FloatInt floatInt = new FloatInt();
            floatInt.i = value ^ key;
            return floatInt.f;
        }

        private float Decrypt() { return Decrypt(_value, _key); }
    }



    public struct CryptInt
    {

        private int _value;
        private int _key;

        public CryptInt(int value)
        {
            _key = UnityEngine.Random.Range(0, System.Int32.MaxValue);
            _value = Encrypt(value, _key);
        }

        public void SetValue(int value)
        {
            _value = Encrypt(value, _key);
        }
        public int GetValue()
        {
            return Decrypt(_value, _key);
        }
        public static int Encrypt(int value, int key)
        {
            return value ^ key;
        }

        public static int Decrypt(int value, int key)
        {
            return value ^ key;
        }

        private int Decrypt() { return Decrypt(_value, _key); }
    }

    public class CryptString
    {
        private string _value;
        private string _key;

        public CryptString(string value)
        {
            // The key is the decimal digits of a random int, so it has one to ten characters.
            _key = UnityEngine.Random.Range(0, System.Int32.MaxValue).ToString();
            _value = Encrypt(value, _key);
        }

        public void SetValue(string value)
        {
            _value = Encrypt(value, _key);
        }
        public string GetValue()
        {
            return Decrypt(_value, _key);
        }
        public static string Encrypt(string value, string key)
        {
            // Each char is XORed with key[i % key.Length], so with a 9-character key, position 10
            // uses key[1]. Decrypt runs the identical loop because the XOR undoes itself, and an
            // empty value yields an empty string.
            var symbol = key.Length;
            var chars = new char[value.Length];
            for (var i = 0; i < value.Length; i++)
            {
                chars[i] = ((char)(value[i] ^ key[i % symbol]));
            }
            return new string(chars);
        }

        public static string Decrypt(string value, string key)
        {
            var symbol = key.Length;
            var chars = new char[value.Length];
            for (var i = 0; i < value.Length; i++)
            {
                chars[i] = (char)(value[i] ^ key[i % symbol]);
            }

            return new string(chars);
        }

        private string Decrypt() { return Decrypt(_value, _key); }


    }
}
