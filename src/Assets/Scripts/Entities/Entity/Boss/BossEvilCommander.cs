/*
 * Runs the boss as a table of chained commands keyed by an integer state. reset starts it in state
 * 1, and each handleAi tick executes the command for the current state. When the state is 0 and
 * the player is in watch range, handleAi picks an attack. The current command's animation state
 * (AniState) decides movement speed, transparency, damage immunity and whether side collisions end
 * a command. Animation events and command completion spawn javelins, lightning, balls and fire.
 * EvilBallDie and EvilJavelinDie send the machine to state 340.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossEvilCommander : BossCForCmd
{
   float flashTime;

   int maxJavelinCount;//最大投枪数量
   int evilBallCount;//每次闪电的数量


   float awakeTime;
   public BoxCollider hackCollider;//挥舞的碰撞器
   public int evilFireCount;//每次场地最多10个

   public float restClock=0f;
   /// <summary>
   /// Sets the boss to state 1. Command 1 leads to state 0, so attacks only start once that command
   /// finishes.
   /// </summary>
   public override void reset()
   {

      currentAnimationName = "BossEvilCommander";

      base.reset();

      gravity = 1.0f;

      isIgnorePlayerHitBySelf = false;
      isIgnoreThisHitByPlayer = false;
      isIgnorePlayerInteractive = true;
      airborne = false;

      damage = 1;
      moveDir.x = scaleX = 1;

      maxVel = 1;
      // response to animation events
      currentAnimation.AnimationEventTriggered = triggerCallback;

      // Removing the handlers before adding them keeps one subscription per side however often
      // reset runs.
      this.onCollideLeft -= this.OnFlashColldier;
      this.onCollideRight -= this.OnFlashColldier;

      this.onCollideLeft += this.OnFlashColldier;
      this.onCollideRight += this.OnFlashColldier;
      flashTime = 0;
      maxJavelinCount = 5;
      evilBallCount = 6;
      awakeTime = 2.0f;
      evilFireCount = 10;
      restClock = 0f;

      state = 1; //进入休眠状态
      dieJavelinCount = 0;  //投枪死亡数量

   }

   /// <summary>
   /// The last CmdBossC argument is always another key in this dictionary. The commands form
   /// chains, such as 11→12→13→91→0 for attack one.
   /// </summary>
   protected override void initCmdList()
   {
      _cmdDict = new Dictionary<int, IBossCmd>();


      //待机=》攻击一=》站待机=》回归状态

      _cmdDict.Add(0, new CmdBossC(this, 1, 0));

      //攻击一状态 A3【待机=》站动画=》空暇】
      _cmdDict.Add(11, new CmdBossC(this, 2, 12));
      _cmdDict.Add(12, new CmdBossC(this, 3, 13));
      _cmdDict.Add(13, new CmdBossC(this, 7, 91));

      //攻击二状态 A3【待机=》攻击动画=》拿剑空暇】+ 火球 火球


      _cmdDict.Add(21, new CmdBossC(this, 4, 22));
      _cmdDict.Add(22, new CmdBossC(this, 8, 23));
      _cmdDict.Add(23, new CmdBossC(this, 10, 24).ExcuteLoopMax(int.MaxValue)); //挥舞火球
      _cmdDict.Add(24, new CmdBossC(this, 9, 91));

      //攻击三状态 A3【待机=》开始戒备动画=》戒备空暇】+ 火刺 火球

      _cmdDict.Add(31, new CmdBossC(this, 5, 32));
      _cmdDict.Add(32, new CmdBossC(this, 8, 33));
      _cmdDict.Add(33, new CmdBossC(this, 10, 34).ExcuteLoopMax(int.MaxValue).LastTime(2)); //挥舞火球
      // 34 leads back to 32, so attack three repeats until EvilBallDie or EvilJavelinDie sets
      // state 340, which continues through 341 to 91.
      _cmdDict.Add(34, new CmdBossC(this, 9, 32));
      _cmdDict.Add(340, new CmdBossC(this, 10, 341));
      _cmdDict.Add(341, new CmdBossC(this, 9, 91));

      //疲劳攻击

      _cmdDict.Add(41, new CmdBossC(this, 8, 42));
      _cmdDict.Add(42, new CmdBossC(this, 10, 43).ExcuteLoopMax(int.MaxValue).LastTime(0.5f)); //挥舞火球
      _cmdDict.Add(43, new CmdBossC(this, 9, 91));


      // Both 91 and 1 return to 0, where handleAi chooses the next attack. Every chain above
      // reaches 91 either directly or through 340 and 341.
      _cmdDict.Add(91, new CmdBossC(this, 1, 0).ExcuteLoopMax(int.MaxValue).LastTime(1));
      _cmdDict.Add(1, new CmdBossC(this, 1, 0).ExcuteLoopMax(int.MaxValue).LastTime(2.0f));

   }
   public override void handleAi(float dt)
   {

      base.handleAi(dt);

      // With the player in watch range, the boss attacks when close and uses the fatigue chain at
      // 41 otherwise. Out of range, it stays at 0.
      if (state == 0)
      {
         if (isInWatchRange)
         {
            if (isInCanAttackRange)
            {
               GotoFightState();
            }
            else
            {
               GotoFlashState();
            }
         }
      }
      else if (AniState == 10)
      {
         // During animation state 10 the boss is fully transparent. CmdComplete sets alpha back to
         // 1, and the flash_out event clears the hit flag.
         isIgnorePlayerHitBySelf = true;
         alpha = 0;
      }

      // Every state assigned in this class is a dictionary key, so this lookup does not throw.
      _cmdDict[state].Excute();//执行状态
   }

   /// <summary>
   /// 动画状态
   /// </summary>
   /// <returns></returns>
   private int AniState
   {
      get
      {
         return ((CmdBossC)_cmdDict[state])._aniState;

      }
   }

   public override void handleMovement(float dt)
   {

      base.handleMovement(dt);
      // While in animation state 10, the boss moves at 2 toward the player in state 33 and stands
      // still in state 23. In other states it moves at 5 in its facing direction.
      if (AniState == 10)
      {
         if (state == 33)
         {
            FaceToPlayer(32);
            xVel = 2 * moveDir.x;
         }
         else if (state == 23)
         {
            xVel = 0;
         }
         else {
            xVel = 5 * moveDir.x;
         }

      }
      else
      {
         xVel = 0;
      }




   }

   private void GotoFlashState()
   {
      FaceToPlayer(32);
      state = 41; //疲劳3攻击
   }

   protected override void triggerCallback(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int triggerIndex)
   {

      // Strings come from the eventInfo on animation frames. Both hack events test the swing
      // collider, and only hack_fire also spawns fire.
      switch (clip.frames[triggerIndex].eventInfo)
      {
         case "hack_fire":
            TestHackCollision();
            FireEvilFire();//释放火苗
            break;
         case "hack_javelin_fire":
            TestHackCollision();
            break;
         case "ball_fire":
            FireEvilLight();//释放闪电
            break;
         case "flash_out":
            this.isIgnorePlayerHitBySelf = false;
            break;
      }
   }

   private void OnFlashColldier(Entity entity = null)
   {
      // Hitting a wall on either side during animation state 10 ends the current command early.
      if (AniState == 10)
      {
         _cmdDict[state].Complete(); //结束当前命令
      }
   }

   private void GotoFightState() //战斗状态
   {
      FaceToPlayer(32);
      // The roll gives 1 to 11; for example, 0.45 gives floor(4.5)+1 = 5, which selects state 21.
      // The values 3, 6, 7, 10 and 11 leave state at 0, so the next tick rolls again.
      int ret = (int)Mathf.Floor(UnityEngine.Random.Range(0f, 1f) * 10) + 1;
      if (ret >= 1 && ret < 3)
      {
         state = 11;
      }
      else if (ret >= 4 && ret < 6)
      {
         state = 21;
      }
      else if (ret >= 8 && ret <= 9)
      {
         state = 31;
      }

   }


   #region 命令管理

   public override void CmdComplete()
   {
      base.CmdComplete();
      // These checks read AniState and state as they stand after the base call.
      if (AniState == 10)
      {
         alpha = 1;
      }

      if (state == 22)//释放标枪
      {
         FireJavelin();
      }

   }



   #endregion
   public override bool takeHit(int damage, bool isCritical = false, bool ignoreText = false, Entity damageFrom = null)
   {
      // In animation state 3, a hit counts only when the boss and the player face the same way
      // (their scaleX values are equal). In animation states 8, 9 and 10 every hit is refused.
      if (AniState == 3) //反击动画
      {
         if (this.scaleX != Game.Instance.player.scaleX)
         {
            damage = 0; //不对违规攻击进行反应。
            isCritical = false;
         }
      }
      else if (AniState == 8 ||
        AniState == 9 ||
        AniState == 10)
      {
         return false;
      }

      return base.takeHit(damage, isCritical, ignoreText, damageFrom);
   }

   public override void testWeaponRange()
   {
      if (this.canAttackCollider != null)
      {
         Bounds attackBounds = this.canAttackCollider.bounds;

         // Only horizontal distance counts. For example, x minus player x = -59.5 ceils to -59,
         // giving 59, which is then compared with the collider width.
         int comX = Mathf.Abs(Mathf.CeilToInt(this.x - Game.Instance.player.x));

         if (comX <= attackBounds.size.x)
         {
            isInCanAttackRange = true;
         }
         else
         {
            isInCanAttackRange = false;
         }
      }
   }

   public override void testEnemyWatchRange()
   {
      if (this.watchCollider != null && Game.Instance.player.alive && Game.Instance.player.inControl)
      {
         Bounds watchBounds = this.watchCollider.bounds;

         int comX = Mathf.Abs(Mathf.CeilToInt(this.x - Game.Instance.player.x));
         if (comX <= watchBounds.size.x)
         {
            isInWatchRange = true;
         }
         else
         {
            isInWatchRange = false;
         }
      }
      else
      {
         isInWatchRange = false;
      }
   }

   public void TestHackCollision() //测试挥舞是否碰到玩家
   {
      if (!Game.Instance.player.alive) return;
      // The player's hit flag stops one swing from damaging the player twice.
      if (this.hackCollider.bounds.Intersects(Game.Instance.player.selfCollider.bounds) &&
        !Game.Instance.player.hit)
      {
         Game.Instance.player.takeHit(AttrContainerGetter.getTotalAttrValue(AttrType.DMG), false, false, this);
         Game.Instance.player.hitPlayerSound(gameObject, soundOnHitPlayer, soundOnHitPlayerExtra);
      }
   }


   #region 投放技能
   private void FireJavelin()//投放标枪
   {
      dieJavelinCount = 0;
      // Five javelins start 96 above the boss. They are delayed 0, 0.5, 1.0, 1.5 and 2.0 seconds.
      for (int i = 0; i < maxJavelinCount; i++)
      {
         var javelin = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileEvilJavelin>(this);
         javelin.config.forcePos = new Vector2(this.x, this.y + 96);
         javelin.DelayShoot(i * 0.5f);
         javelin.ReadyToShoot();
      }
   }

   public void FireEvilLight() //投放一个闪电
   {
      var ball = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileEvilLight>(this);
      ball.config.forcePos = new Vector2(this.x + (this.moveDir.x * 28 * -1), this.y + 32);
      ball.ReadyToShoot();
   }
   public void FireEvilBall()//投放多个闪电
   {
      // Completes the current command before spawning.
      _cmdDict[state].Complete();

      ProjectileEvilBall ball = null;
      // Spawns evilBallCount minus 1 balls, with x clamped to between 32 and mapW minus 32. The
      // last ball, in frame 2, is placed 64 behind the boss's facing direction.
      for (int i = 0; i < evilBallCount - 1; i++)
      {
         ball = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileEvilBall>(this);
         float tempX = Mathf.Max(32f, this.x + (this.moveDir.x * 32 * -1));
         tempX = Mathf.Min(tempX, Game.Instance.map.mapW - 32);
         ball.config.forcePos = new Vector2(tempX, this.y + 32); //固定一个高度和随机 上下两条线
         ball.SetAniFrame(1);//游光球形态
         ball.ReadyToShoot();
      }
      ball = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileEvilBall>(this);
      ball.config.forcePos = new Vector2(this.x + (this.moveDir.x * 64 * -1), this.y + 48);
      ball.SetAniFrame(2);//全屏形态
      ball.ReadyToShoot();
   }

   public void EvilBallDie()//清除闪电结束
   {

      // Force-completes the current command and jumps to 340, which leads to 341 and then 91.
      _cmdDict[state].ForceComplete();
      state = 340;
   }

   private void FireEvilFire()//投放火苗
   {
      var realFireCount = evilFireCount;
      if (moveDir.x == -1)
      {
         // The count is the number of 16-unit cells between the boss and the map edge it faces.
         // For example, facing left at x = 100 gives 6, then min(10, 5) = 5 fires at x 84, 68, 52,
         // 36 and 20.
         realFireCount = (Mathf.FloorToInt(this.x / 16)); //计算x第一块区域
      }
      else {
         realFireCount = Mathf.FloorToInt((Game.Instance.map.mapW - this.x) / 16); //计算x第一块区域
      }



      realFireCount = Mathf.Min(evilFireCount, realFireCount - 1);
      // At least one fire is always spawned, even right at the edge.
      realFireCount = Mathf.Max(realFireCount, 1);

      for (int i = 0; i < realFireCount; i++)
      {
         var ball = Game.Instance.fxManager.emitNewSimpleProjectileByT<ProjectileEvilFire>(this);
         ball.config.forcePos = new Vector2(this.x + (this.moveDir.x * 16 * (i + 1)), this.y - 16);
         ball.DelayShoot(i * 0.15f + 0.5f);
         ball.ReadyToShoot();
      }
   }


   int dieJavelinCount=0;
   public void EvilJavelinDie() //标枪死亡
   {
      dieJavelinCount += 1;

      // Once all maxJavelinCount javelins have reported, the counter resets and the machine jumps
      // to 340.
      if (dieJavelinCount >= this.maxJavelinCount)
      {

         dieJavelinCount = 0;

         _cmdDict[state].ForceComplete();
         state = 340;
      }
   }
   #endregion


   int _lastSpriteId = 0;
   public override void handleAnimation(float dt)
   {
      base.handleAnimation(dt);
      // A stored value of 0 counts as no previous frame, so the sprite is rebuilt only when the
      // frame changes from a nonzero value.
      if (_lastSpriteId != 0 && this.frame != _lastSpriteId) //获取当前值
      {
         currentSprite.ForceBuild();
      }
      _lastSpriteId = frame;
   }
}
