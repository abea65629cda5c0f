/*
 * String keys for explosion and coin-collect particle effects and for character entries, kept as
 * constants so every caller uses the same spelling.
 */
using System.Diagnostics.CodeAnalysis;

public class LiteralConstant // explosions
{
        public const string ExplosionInWater = "ExplosionInWater";
        public const string ExplosionPlayer = "ExplosionPlayer";
        /// <summary>
        /// The red asteroid key has no suffix, while the green and blue keys add a colour word
        /// after a space, so the exact spelling matters.
        /// </summary>
        public const string ExplosionAsteroidRed = "ExplosionAsteroid";
        public const string ExplosionAsteroidGreen = "ExplosionAsteroid Green";
        public const string ExplosionAsteroidBlue = "ExplosionAsteroid Blue";
        /// <summary>
        /// Key for the coin collection particle, listed with the explosion keys.
        /// </summary>
        public const string ParticleCollectCoin = "ParticleCollectCoin";
        
        // character constant
        public const string CharacterDiscoman = "CharacterDiscoman";
        public const string CharacterHipster = "CharacterHipster";
        public const string CharacterPirate = "CharacterPirate";
        public const string CharacterZombie = "CharacterZombie";
        public const string CharacterCowboy = "CharacterCowboy";
        public const string CharacterTvMan = "CharacterTvMan";
        public const string CharacterChick = "CharacterChick";
        public const string CharacterMummy = "CharacterMummy";
        public const string CharacterAlien = "CharacterAlien";
        public const string CharacterRobot = "CharacterRobot";
        public const string CharacterBear = "CharacterBear";
        public const string CharacterMonk = "CharacterMonk";
}
