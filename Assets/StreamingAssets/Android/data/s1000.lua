-- 1000 射擊: 普通攻擊, 隨機一個敵人
function s_check()
  return 1
end

function s_target()
  return s_enemyone
end

function s_attack(t)
  return {s_hurt(s_user[1], t, 100, "hit")}
end
