/*
 * Implements a controllable player. Each Update reads the keyboard or a gamepad and runs the
 * invulnerability and stun timers. It then plays out the death fall and life loss, turns held
 * directions into capped speed and jumps, and hands movement to Collision. Finally it scans the
 * enemy list for stomps, pickups and lethal contact. Render draws particles, two fading trail
 * copies, a shadow and the sprite, offset by a blur value that grows while moving and decays at
 * rest. The col overrides react to contact on each side. The static NumInPlay counter gives each
 * new player the next index into the per-player score and Lives arrays.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Input;
using Anim;
#endregion

namespace Object
{
    public class Player : MovingObjects
    {
        public ParticleEngine playerPart;
        /// <summary>
        /// Both timers are in the units of g.gametimer, which Update adds to the matching elapsed
        /// counter each frame.
        /// </summary>
        public float InvulnerableTime = 3.0f,InvulnerableTotalElapsed;
        public int Direction;
        public PlayerIndex playerindex;
        public GamePadMan Controller = new GamePadMan();
        public KeyboardMan KeyB = new KeyboardMan();
        public bool useKeyboard = true;
        public float StunnedTime = 5.0f;
        public Animation anim;
        public float StunnedTotalElapsed;
        public int playerNum;
        /// <summary>
        /// Each constructor copies this counter into playerNum and then increments it, so the first
        /// player built gets 0 and the second gets 1; those values index PlayerStats.Lives and
        /// score.
        /// </summary>
        public static int NumInPlay = 0;

        public SoundEffect Jump;
        public bool isPlayingJump;

        public SoundEffect Walk;
        public bool isPlayingWalk;
        /// <summary>
        /// Builds a keyboard-driven player; the constructor that takes a PlayerIndex differs only
        /// in storing that index and clearing useKeyboard.
        /// </summary>
        public Player(WindowsGame3.Game1 g, Rectangle position)
		{
			objType = Type.IsPlayer;
			this.position = position;
			id = "Player";
            playerPart = new ParticleEngine(g, new Rectangle(position.X, position.Y, 50, 600));
            myTexture = g.Content.Load<Texture2D>("greyman");
            Jump = g.Content.Load<SoundEffect>("jump");
            Walk = g.Content.Load<SoundEffect>("death");
            playerNum = NumInPlay;
            NumInPlay++;
            JumpTime = 0.7f;
            anim = new Animation(new Vector2(0, 0), 0, 1, 0, 19, 31);
            state.isControl = true;
            // A new player starts out falling, so gravity in Update pulls it down until the floor
            // test or colDown makes it stand.
            state.isFalling = true;
            state.isStanding = false;
            anim.Load(g.Content, "player_sprite", 3, 15);
		}

        public Player(WindowsGame3.Game1 g, Rectangle position, PlayerIndex pindex)
		{
			objType = Type.IsPlayer;
			this.position = position;
			id = "Player";
			myTexture = g.Content.Load<Texture2D>("greyman");
            playerPart = new ParticleEngine(g, new Rectangle(position.X, position.Y, 50, 600));
            JumpTime = 0.7f;
            playerNum = NumInPlay;
            NumInPlay++;
            Jump = g.Content.Load<SoundEffect>("jump");
            Walk = g.Content.Load<SoundEffect>("death");
            anim = new Animation(new Vector2(0, 0), 0, 1, 0, 19, 31);
            playerindex = pindex;
            state.isControl = true;
            state.isFalling = true;
            state.isStanding = false;
            useKeyboard = false;
            anim.Load(g.Content, "player_sprite", 3, 15);
        }

        public override void Render(WindowsGame3.Game1 g)
        {
            playerPart.Render(g);
            
                // blur is a horizontal trail offset. It grows 0.4 per frame toward +Width/3 while
                // moving left and toward -Width/3 while moving right, so the trails lag behind the
                // motion. With a 19-pixel-wide rectangle Width/3 is 6, so blur stops at 6.4 and
                // the far trail sits 12 pixels back.
                if (state.isMovingLeft)
                {
                    if (blur <= position.Width/3)
                    {
                        blur += 0.4;
                    }
                }
                if (state.isMovingRight)
                {
                    if (blur >= position.Width / 3*-1)
                    {
                        blur -= 0.4;
                    }
                }
            // The animation advances once per Render call using g.gametimer, so frame timing
            // follows rendering rather than Update.
            anim.UpdateFrame(g.gametimer);
            // Draws back to front: the far trail at alpha 40, the nearer trail at 90, and a dark
            // shadow 3 pixels lower, all beneath the main sprite.
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur * 2, position.Y), Direction, new Color(Color.White, (byte)40));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X + (int)blur, position.Y), Direction, new Color(Color.White, (byte)90));
            anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y + 3), Direction, new Color(Color.Black, (byte)100));
            // Invulnerable players are tinted blue for the whole of InvulnerableTime.
            if (state.isInvulnerable)
            {
                anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y), Direction, Color.Blue);
            }
			else
			{
                anim.DrawFrame(g.spriteBatch, new Vector2(position.X, position.Y), Direction, Color.White);
			}
            // Both checks run in the same frame, so a leftover of 0.4 drops to -0.6 and straight
            // back to 0.4; (int) truncation then draws both trails at the sprite's own X.
            if (blur > 0)
            {
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    blur -= 1;
                }
            }
            if (blur < 0)
            {
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    blur += 1;
                }
            }

        }

        public override void Update(WindowsGame3.Game1 g)
		{
			// Set only when an enemy is defeated this frame; an Invincible then spawns at pos, where
			// that enemy was.
			bool destroyedEnemy = false;
			Rectangle pos;
            playerPart.EmitterPosition.X = position.X;
            playerPart.EmitterPosition.Y = position.Y;
            
			pos.X = pos.Y = pos.Width = pos.Height = 0;
            // The particle engine emits only while the death sequence runs.
            playerPart.isEmitting = state.isDying;
            playerPart.Update(g, g.gametimer);
            // Horizontal wrap: past -128 the player reappears at 864, and past 928 at -64. Both
            // destinations lie just off the opposite edge of the 800-wide screen, and neither one
            // triggers the other test.
            if (position.X < -128)
                position.X = 864;
            if (position.X > 928)
                position.X = -64;
			// Only one device is sampled per frame, chosen by useKeyboard; the keyboard checks
			// below are also gated on useKeyboard.
			if(useKeyboard)
			KeyB.Update();
			else
			Controller.Update(playerindex);
			
			if (state.isInvulnerable)
			{
				// If gametimer were 1/60, a 3.0 InvulnerableTime would end on the first frame the
				// total passes 3, about 181 frames.
				InvulnerableTotalElapsed += g.gametimer;
				if (InvulnerableTotalElapsed > InvulnerableTime)
				{
					state.isInvulnerable = false;
					InvulnerableTotalElapsed = 0;
				}
			}

			if (state.isStunned)
			{
				StunnedTotalElapsed += g.gametimer;
				if (StunnedTotalElapsed > StunnedTime)
				{
					state.isStunned = false;
					Coloration = Color.White;
					StunnedTotalElapsed = 0;
				}
			}
            
			// Probes one pixel below the player. If BrickMan.BlockBouncing is true there, the
			// player is stunned and knocked up at speed.Y -12, and the stun timer carries on from
			// its current total.
			if (g.GameManager.BrickMan.BlockBouncing(new Rectangle(position.X, position.Y + 1, position.Width, position.Height)))
			{
				state.isStunned = true;
				speed.Y = -12;
			}

			// While dying, the player moves by its raw truncated speed rather than through
			// Collision, and keeps falling until Y passes 632, below the 600-high screen.
			if (state.isDying)
			{
				StunnedTotalElapsed = 0;
				state.isStunned = false;
                // isPlayingWalk limits the sound to once per death; it is cleared again on
                // respawn.
                if (!isPlayingWalk)
                {
                    Walk.Play();
                    isPlayingWalk = true;
                }
                state.isFalling = true;
				position.Y += (int)speed.Y;
				position.X += (int)speed.X;
				if (position.Y > 632)
				{
					// Lives never goes below zero here. A player who has just lost its last life
					// stays dying below the screen, because the respawn block needs Lives above 0.
					if (GameData.PlayerStats.Lives[playerNum] != 0)
					{
						GameData.PlayerStats.Lives[playerNum]--;
					}
					// In two-player games the game ends only when both Lives entries are 0;
					// otherwise it ends when player 0 has none.
					if (g.GameManager.isTwoPlayers)
					{
								if (GameData.PlayerStats.Lives[0] == 0 && GameData.PlayerStats.Lives[1] == 0)
								{
									WindowsGame3.Transition.Show(g);
									g.GameManager.gameState.GameOver = true;
								}
					}
					else if (GameData.PlayerStats.Lives[0] == 0)
					{
                        WindowsGame3.Transition.Show(g);
						g.GameManager.gameState.GameOver = true;
					}

					// Respawns at (406, 400) with invulnerability, which also blocks the
					// lethal-contact branch below until it expires.
					if (GameData.PlayerStats.Lives[playerNum] > 0)
					{
						position.X = 406;
						position.Y = 400;
                        isPlayingWalk = false;
						state.isInvulnerable = true;
						state.isDying = false;
					}
				}
			}
			if (state.isControl)
			{
				//Movement
				state.isMovingRight = false;
				state.isMovingLeft = false;
                
                // The animation runs only on frames with left or right held; otherwise it stays
                // paused and is reset to frame 0 below.
                anim.Pause();
                if (!state.isStunned)
                {
					// Left wins if both directions are held. The thumbstick, or the arrow key for
					// keyboard players, adds 0.5 per frame in that direction before the caps
					// below.
					if(Controller.IsCurPress(Buttons.LeftThumbstickLeft) || useKeyboard && KeyB.IsCurPress(Keys.Left))
					{
                        anim.Play();
                        Direction = 1;
						speed.X -= .5f;
                        state.isMovingLeft = true;

					}
					else if (Controller.IsCurPress(Buttons.LeftThumbstickRight) || useKeyboard && KeyB.IsCurPress(Keys.Right))
					{
                        anim.Play(); 
                        Direction = 0;
						speed.X += .5f;
						state.isMovingRight = true;
					}
                    
                    if (anim.IsPaused)
                    { anim.Frame = 0; }
                    // A jump holds only while A or Z stays down from a standing start. The first
                    // frame sets speed.Y to -3 and plays the sound, and each held frame then
                    // subtracts 1, floored at -5 before the subtraction, so speed.Y bottoms at -6.
                    // Jumping also marks the player as moving right, which pauses the speed decay,
                    // and after JumpTime it ends in a fall.
                    if ((Controller.IsCurPress(Buttons.A) || useKeyboard && KeyB.IsCurPress(Keys.Z)) && !state.isFalling && state.isStanding)
					{
                        //Jumping
                        if (speed.Y < -5)
                        {
                            speed.Y = -5;
                        }
                        if (!isPlayingJump)
                        {
                            speed.Y = -3;
                            Jump.Play();
                            isPlayingJump = true;
                        }
                        state.canJump = false;
                        state.isJumping = true;
                        speed.Y -= 1;
                        state.isMovingRight = true;
                        TotalElapsed += g.gametimer;
                        if (TotalElapsed > JumpTime)
                        {
                            state.isJumping = false;
                            state.isStanding = false;
                            state.isFalling = true;
                            TotalElapsed = 0;
                        }
					}
                    else
                    {
                        // Releasing the button ends the jump at once and re-arms the jump sound.
                        // Every frame without a jump sets isFalling, so standing has to be
                        // re-established by the floor test or colDown.
                        TotalElapsed = 0;
                        state.isJumping = false;
                        state.isFalling = true;
                        isPlayingJump = false;
                    }
				}
                // Any downward speed above 1 shows frame 1 as the airborne pose, overriding the
                // walk animation.
                if (speed.Y > 1)
                {
                    anim.Pause();
                    anim.Frame = 1;
                }
                if (state.isFalling && !state.isJumping)
                {
                    // The floor is at Y 600; with OldPosition.Y 568, height 31 and speed.Y 2, the
                    // total 601 lands the player. The gravity step that follows still leaves
                    // speed.Y at 0.5.
                    if ((speed.Y + OldPosition.Y + OldPosition.Height) > 600)
                    {
                        if (!state.isDying)
                        {
                            speed.Y = 0;
                            state.isFalling = false;
                            state.isStanding = true;
                            state.canJump = true;
                        }
                    }
                    // Gravity adds 0.5 per frame up to a limit of 5.
                    speed.Y += .5f;
                    if (speed.Y > 5)
                    {
                         speed.Y = 5;
                    }
				}
                //Controlling the speed
                if (speed.X > SpeedMin && !Controller.IsCurPress(Buttons.B))
                {
                    // Unless the gamepad B button is held, horizontal speed is clamped to SpeedMin
                    // either way; holding B raises the cap to SpeedMax.
                    speed.X = SpeedMin;
                }
                else if (speed.X > SpeedMax)
                {
                    speed.X = SpeedMax;
                }

                if (speed.X < -SpeedMin && !Controller.IsCurPress(Buttons.B))
                {
                    speed.X = -SpeedMin;
                }
                else if (speed.X < -SpeedMax)
                {
                    speed.X = -SpeedMax;
                }
                // With no direction held, speed decays by 0.1 per frame toward zero, so from 3 it
                // takes about 30 frames.
                if (!state.isMovingRight && !state.isMovingLeft)
                {
                    if (speed.X < 0)
                    {
                        speed.X += .1f;
                    }
                    if (speed.X > 0)
                    {
                        speed.X += -.1f;
                    }
                }
				if (!state.isDying)
				{
					// Collision is skipped while dying, so the death fall is driven only by the
					// raw position updates above.
					Collision(g);
				}
                //Coin/Item collect
                for (int i = 0; i < g.GameManager.enemyManager.enemyList.Count; i++)
                {
                    MovingObjects enemy = g.GameManager.enemyManager.enemyList[i];


                    // Touching a GhastlyDarklord while invulnerable stuns it and scores once,
                    // because on later frames it is already stunned.
                    if (position.Intersects(enemy.position) && state.isInvulnerable && enemy is GhastlyDarklord)
                    {
                        if (!enemy.state.isStunned && !enemy.state.isDying)
                        {
                            enemy.state.isStunned = true;
                            GameData.PlayerStats.score[playerNum] += enemy.scoreValue;
                        }
                    }
                    //Collision for stomping
                    if (position.Intersects(enemy.position) && enemy.state.isStunned && !state.isDying && enemy is BaseEnemy)
                    {
                        // Touching any stunned enemy kills it, and invulnerability does not block
                        // this. The score is added, and the enemy is launched up at -15 with the
                        // player's horizontal speed. Its spot is kept for an Invincible spawn.
                        GameData.PlayerStats.score[playerNum] += enemy.scoreValue;
                        destroyedEnemy = true;

                        pos.X = enemy.position.X;
                        pos.Y = enemy.position.Y;
                        pos.Width = 19;
                        pos.Height = 17;

                        enemy.state.isDying = true;
                        enemy.speed.Y = -15;
                        enemy.speed.X = speed.X;

                    }

                    else if (position.Intersects(enemy.position) && !enemy.state.isStunned && !enemy.state.isDying && !state.isInvulnerable && !state.isDying && enemy is BaseEnemy)
                    {
                        // This is contact with an unstunned, living enemy while vulnerable.
                        // Invincible and ExtraLife are pickups consumed on touch; any other enemy
                        // starts the player's death with a knockback of -15 vertically and -9
                        // horizontally.
                        if (enemy is Invincible)
                        {
                            enemy.state.isDead = true;
                            state.isInvulnerable = true;
                        }
                        else if (enemy is ExtraLife)
                        {
                            enemy.state.isDead = true;
                            // Lives has no upper bound here.
                            GameData.PlayerStats.Lives[playerNum]+= 1;
                        }
                        else
                        {
                            state.isDying = true;
                            speed.Y = -15;
                            speed.X = -9;
                        }
                    }
                }
                //Spawning a invincibility
                if (destroyedEnemy == true)
                {

                    // Only one Invincible spawns per frame, at the last stomped enemy's spot, even
                    // when several enemies are stomped together.
                    Invincible.Spawn(g, pos);
                }
			}
		}

		/// <summary>
		/// Landing on something mirrors the floor case in Update: vertical speed is zeroed and
		/// jumping is allowed again.
		/// </summary>
		public override void colDown(WindowsGame3.Game1 g)
		{
			state.isFalling = false;
			state.canJump = true;
			state.isStanding = true;
			speed.Y = 0;
		}

		/// <summary>
		/// Head contact stops upward motion and ends the jump, so gravity resumes on the next
		/// Update.
		/// </summary>
		public override void colUp(WindowsGame3.Game1 g)
		{
			speed.Y = 0;
			state.isFalling = true;
			state.isJumping = false;
		}

		/// <summary>
		/// Forces horizontal speed to be non-negative, so left-side contact pushes the player right
		/// at the same magnitude; -3 becomes 3.
		/// </summary>
		public override void colLeft(WindowsGame3.Game1 g)
		{
			speed.X = Math.Abs(speed.X);
		}

		public override void colRight(WindowsGame3.Game1 g)
		{
			// Right-side contact simply stops horizontal motion.
			speed.X = 0;
          
		}

		/// <summary>
		/// Does nothing; the player's enemy contact is resolved in Update's enemy loop.
		/// </summary>
		public override void colEnemy(WindowsGame3.Game1 g, string dir)
		{
		}
    }
}
